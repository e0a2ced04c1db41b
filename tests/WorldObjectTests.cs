/*
 * Checks WorldObject.Activate for each kind of object in the example scene, and how
 * InventoryManager.AddItem merges item IDs and quantities.
 */
using SiegeSong;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WorldObjectTests : SceneTest
    {
        private InventoryManager inventory => Scene.Get<InventoryManager>("Player");

        [Fact]
        public void ActivatePicksUpOpensOrInteracts()
        {
            InstanceManager instances = Scene.Get<InstanceManager>("World");
            GameObject coin = Scene.Find("Coin");
            // Picking up removes the coin from both instance lists, adds item 12 with quantity 5
            // and destroys the object.
            coin.GetComponent<WorldObject>().Activate(inventory);
            Assert.Empty(instances.WorldObjectInstances);
            Assert.Empty(instances.WorldObjectInstanceIDs);
            Assert.Equal(new[] { 12 }, Stats.InventoryItemIDs);
            Assert.Equal(new[] { 5 }, Stats.InventoryItemQuantities);
            Assert.True(coin == null);
            Assert.Null(Scene.Find("Coin"));

            Scene.Get<WorldObject>("Chest").Activate(inventory);
            Assert.True(Scene.Find("TransferMenu").activeSelf);
            Assert.Same(Scene.Get<Container>("Chest"), inventory.TransferContainer);

            // The lever's interaction works with a null inventory.
            Scene.Get<WorldObject>("Lever").Activate(null);
            Assert.Contains("Lever: OnInteract", Output.ToString());
        }

        [Fact]
        public void AddItemGrowsAHeldItemAndAppendsANewOne()
        {
            // Item 12 comes twice and grows to 7 in place; item 3 is new and appended, so the two
            // lists stay parallel.
            inventory.AddItem(12, 5);
            inventory.AddItem(3, 1);
            inventory.AddItem(12, 2);
            Assert.Equal(new[] { 12, 3 }, Stats.InventoryItemIDs);
            Assert.Equal(new[] { 7, 1 }, Stats.InventoryItemQuantities);
        }
    }
}

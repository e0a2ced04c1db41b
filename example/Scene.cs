/*
 * Stands up a fixed scene for the command runner. The constructor resets the static Time clock,
 * builds and wires the objects, and hooks a printing listener onto every UnityEvent field. It then
 * calls Start on the enabled behaviours. Frames steps the clock and calls Update by reflection on
 * the enabled behaviours of active objects that are not destroyed, first calling Start on any
 * behaviour not yet started. Objects is the registry that Find, live and listen walk, and it holds
 * only objects made through create.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong.Example
{
    /// <summary>
    /// Plays the engine's part: builds the one scene in code, wired as the inspector would wire
    /// it, calls Start on each enabled component before its first frame and runs the frames.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// In creation order, which is also the order in which behaviours get Start and Update;
        /// destroyed objects stay in the list but compare equal to null.
        /// </summary>
        public readonly List<GameObject> Objects = new List<GameObject>();

        private readonly TextWriter output;
        /// <summary>
        /// Start runs once per behaviour; one enabled later is started at the next frame, and one
        /// re-enabled is not started again.
        /// </summary>
        private readonly HashSet<Behaviour> started = new HashSet<Behaviour>();

        public Scene(TextWriter output)
        {
            this.output = output;
            // Time is static, so a new Scene restarts the clock, and Start calls see time 0.
            Time.time = 0;
            Time.deltaTime = 1f / 60;
            // listen must follow build to see every built component; a component added later gets
            // no listener. Start comes last so it sees the finished wiring.
            build();
            listen();
            startPending();
        }

        /// <summary>
        /// The object of that name still in the scene, or null.
        /// </summary>
        public GameObject Find(string name)
        {
            // Destroyed objects compare equal to null and are skipped, so with duplicate names the
            // first object still live wins.
            return Objects.Find(gameObject => gameObject != null && gameObject.name == name);
        }

        public T Get<T>(string name) where T : class
        {
            return Find(name).GetComponent<T>();
        }

        /// <summary>
        /// Each frame advances Time by 1/60 s and calls Update on every enabled component of every
        /// active object that is not destroyed.
        /// </summary>
        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Reset every frame in case a script changed it; time advances first, so frame 1
                // runs at 1/60 and 60 frames reach about 1.0.
                Time.deltaTime = 1f / 60;
                Time.time += Time.deltaTime;
                // Pending Starts run before any Update of the same frame.
                startPending();
                // The list is taken once per frame, so a behaviour disabled or destroyed by an
                // earlier Update still gets its Update in that frame. An exception thrown by Start
                // or Update ends the remaining frames and reaches the caller.
                foreach (Behaviour behaviour in live())
                    call(behaviour, "Update");
            }
        }

        private List<Behaviour> live()
        {
            // Only each object's own activeSelf is checked, not its parent's. Engine stubs such as
            // Animator or Camera are included, but call finds no Update on them.
            return Objects.Where(gameObject => gameObject != null && gameObject.activeSelf)
                .SelectMany(gameObject => gameObject.GetComponents<Behaviour>())
                .Where(behaviour => behaviour.enabled).ToList();
        }

        private void startPending()
        {
            foreach (Behaviour behaviour in live())
            {
                if (started.Add(behaviour))
                    call(behaviour, "Start");
            }
        }

        private static void call(Behaviour behaviour, string method)
        {
            // Only a parameterless method of that name is taken, public or not; overloads with
            // parameters and absent methods are skipped silently.
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (info != null)
                info.Invoke(behaviour, null);
        }

        /// <summary>
        /// Every UnityEvent in the scene prints "object: event" when it fires.
        /// </summary>
        private void listen()
        {
            foreach (GameObject gameObject in Objects)
            {
                foreach (Component component in gameObject.GetComponents<Component>())
                {
                    // Only public fields of exactly type UnityEvent are hooked. AddComponent's
                    // fill has already given them an instance unless a script nulled one.
                    foreach (FieldInfo field in component.GetType().GetFields().Where(field => field.FieldType == typeof(UnityEvent)))
                    {
                        // Captured per field, so each listener prints its own object and field.
                        string line = gameObject.name + ": " + field.Name;
                        ((UnityEvent)field.GetValue(component)).AddListener(() => output.WriteLine(line));
                    }
                }
            }
        }

        private GameObject create(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.position = new Vector3(x, y, z);
            gameObject.transform.SetParent(parent);
            // Registration makes the object visible to Find, frames and listen.
            Objects.Add(gameObject);
            return gameObject;
        }

        private void build()
        {
            GameObject world = create("World");
            InstanceManager instanceManager = world.AddComponent<InstanceManager>();
            RuntimeManager runtimeManager = world.AddComponent<RuntimeManager>();

            // Motor runs before StatisticsManager, so a frame's movement and spending come
            // before its regeneration and the mirroring of the transform.
            GameObject player = create("Player");
            Animator animator = player.AddComponent<Animator>();
            AudioSource audioSource = player.AddComponent<AudioSource>();
            Motor motor = player.AddComponent<Motor>();
            StatisticsManager actor = player.AddComponent<StatisticsManager>();
            EquipmentManager equipmentManager = player.AddComponent<EquipmentManager>();
            InventoryManager inventoryManager = player.AddComponent<InventoryManager>();
            motor.Actor = actor;
            motor.Animator = animator;
            motor.EquipmentManager = equipmentManager;
            actor.InventoryManager = inventoryManager;
            actor.AudioSource = audioSource;
            inventoryManager.Actor = actor;
            inventoryManager.InstanceManager = instanceManager;
            equipmentManager.Animator = animator;

            // Disabled, so Loot's WorldObject gets no Start or Update until a command enables it.
            actor.LootWorldObject = create("Loot").AddComponent<WorldObject>();
            actor.LootWorldObject.enabled = false;

            actor.HUDManager = create("HUD").AddComponent<HUDManager>();
            GameObject statBars = create("StatBars", 0, 0, 0, actor.HUDManager.transform);
            statBars.SetActive(false);
            // Index 0 matches HUDGroup.StatBarArea, the only value, so DisplayUIGroup(StatBarArea)
            // activates StatBars.
            actor.HUDManager.UIGroups = new[] { statBars };
            inventoryManager.TransferMenu = create("TransferMenu");
            // Hidden until InventoryManager.OpenTransferMenu activates it.
            inventoryManager.TransferMenu.SetActive(false);

            // The camera target and mounts ride on the player.
            CameraManager cameraManager = create("CameraRig").AddComponent<CameraManager>();
            cameraManager.Motor = motor;
            cameraManager.RuntimeManager = runtimeManager;
            cameraManager.CameraTarget = create("CameraTarget", 0, 1.5f, 0, player.transform).transform;
            cameraManager.MenuMount = create("MenuMount", 0, 2, 6, player.transform).transform;
            cameraManager.FirstPersonMount = create("FirstPersonMount", 0, 1.7f, 0.2f, player.transform).transform;
            cameraManager.RightMount = create("RightMount", 1, 2, -3, player.transform).transform;
            cameraManager.CenterMount = create("CenterMount", 0, 2, -3.5f, player.transform).transform;
            cameraManager.LeftMount = create("LeftMount", -1, 2, -3, player.transform).transform;
            cameraManager.AutoMounts.Add(create("AutoMount", 0, 5, -6, player.transform).transform);
            cameraManager.StationMounts.Add(create("StationMount", 6, 3, 2).transform);
            cameraManager.ActiveCamera = create("MainCamera", 0, 2, 6);
            cameraManager.ActiveCamera.AddComponent<Camera>();

            Station station = create("Bench", 6, 0, 4).AddComponent<Station>();
            station.MountingAnchor = create("BenchAnchor", 6, 0.5f, 4.5f, station.transform).transform;
            station.MountingAnchor.eulerAngles = new Vector3(0, 90, 0);
            station.MountingAnimationID = 3;
            station.CameraX = 30;
            station.CameraY = 15;

            // Index 0 of each area is current at start, so Sword, Shield and Spell are current;
            // Axe is second in Right and starts inactive.
            Weapon sword = weapon("Sword", 1, equipmentManager.RightEquipment, actor, equipmentManager);
            weapon("Axe", 2, equipmentManager.RightEquipment, actor, equipmentManager).gameObject.SetActive(false);
            Weapon shield = weapon("Shield", 3, equipmentManager.LeftEquipment, actor, equipmentManager);
            Weapon spell = weapon("Spell", 4, equipmentManager.AbilityEquipment, actor, equipmentManager);
            // IDs follow Techniques' order: Slash 0, Thrust 1, Block 2, Firebolt 3. Each area must
            // match its weapon's list, or techniquesOf will not find the technique.
            technique(sword, "Slash", EquipableArea.Right, 10, 0, animator);
            technique(sword, "Thrust", EquipableArea.Right, 30, 0, animator);
            technique(shield, "Block", EquipableArea.Left, 15, 0, animator).Increment = true;
            technique(spell, "Firebolt", EquipableArea.Ability, 0, 20, animator);

            WorldObject coin = create("Coin", 2, 0, 3).AddComponent<WorldObject>();
            coin.Name = "Coin";
            coin.ItemID = 12;
            coin.ItemAmount = 5;
            // The string "7" matches the placement's InstanceID 7 through
            // GetWorldObjectInstanceByID's ToString, and also the ID list.
            coin.InstanceID = "7";
            instanceManager.WorldObjectInstances.Add(new WorldObjectPlacement { InstanceID = 7, Quantity = 5, Key = "Coin", FriendlyName = "Coin", PositionX = 2, PositionZ = 3 });
            instanceManager.WorldObjectInstanceIDs.Add("7");

            GameObject chest = create("Chest", -3, 0, 3);
            // Chest's WorldObject points to a Container on the same object; Lever's WorldObject
            // has neither container nor item.
            chest.AddComponent<WorldObject>().Container = chest.AddComponent<Container>();
            create("Lever", -3, 0, -3).AddComponent<WorldObject>();
        }

        private Weapon weapon(string name, int stanceID, List<Weapon> area, StatisticsManager actor, EquipmentManager equipmentManager)
        {
            Weapon weapon = create(name).AddComponent<Weapon>();
            weapon.StanceID = stanceID;
            weapon.Actor = actor;
            weapon.EquipmentManager = equipmentManager;
            // area is one of equipmentManager's own lists, so adding to it registers the weapon.
            area.Add(weapon);
            return weapon;
        }

        private Technique technique(Weapon weapon, string name, EquipableArea area, int staminaCost, int magicCost, Animator animator)
        {
            Technique technique = weapon.gameObject.AddComponent<Technique>();
            // Count is read before the Add, so a technique's ID equals its index in Techniques.
            technique.ID = weapon.EquipmentManager.Techniques.Count;
            technique.FriendlyName = name;
            technique.Weapon = weapon;
            technique.EquipSlots = area;
            technique.StaminaCost = staminaCost;
            technique.MagicCost = magicCost;
            technique.CharacterAnimator = animator;
            // Each technique adds its own HitBox to the weapon's object, so Sword ends up with
            // two.
            technique.HitBoxes = new[] { weapon.gameObject.AddComponent<HitBox>() };
            technique.UseSounds = new[] { new AudioClip { name = name + "Sound" } };
            weapon.EquipmentManager.Techniques.Add(technique);
            return technique;
        }
    }
}

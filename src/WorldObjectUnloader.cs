/*
 * Holds an interior flag and an Output string; UnloadAll, Start and Update have empty bodies.
 */
using UnityEngine;

namespace SiegeSong
{
    public class WorldObjectUnloader : MonoBehaviour
    {
        public bool IsInterior;
        public string Output;

        public void UnloadAll()
        {

        }


        void Start()
        {
        }

        void Update()
        {
        }
    }
}

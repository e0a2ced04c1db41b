/*
 * Holds the settings and UI references for a four-way action menu: fade and scale values, a
 * selector icon and label, and a text and icon for each of the top, right, bottom and left slots.
 * Its Start and Update are empty, so nothing here animates them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SiegeSong
{
    public class ActionTweenMenu : MonoBehaviour
    {
        public float FadeStep = 1;
        public float FadeMin = 1;
        public float FadeCurrent = 1;

        public float ScaleStep = 1;
        public float ScaleMax = 1;

        public Image SelectorIcon;
        public Text SelectorTextDisplay;

        public Text TopActionText;
        public Image TopActionIcon;

        public Text RightActionText;
        public Image RightActionIcon;

        public Text BottomActionText;
        public Image BottomActionIcon;

        public Text LeftActionText;
        public Image LeftActionIcon;

        public bool IsOpening;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}

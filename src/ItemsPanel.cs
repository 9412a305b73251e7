/*
 * Provides a base panel of hoverable and clickable UI images with one shared tooltip object. A
 * subclass registers named groups with AddGroup and then calls PanelAwake, which fills each group
 * from the Image components under the child of that name, finds the "Tip" child and its texts,
 * hides the tip, and makes the first registered group the Items list used for hit tests. The
 * pointer handlers turn an Image into its index in Items and forward it to the virtual Panel
 * hooks. PanelOnEnable runs from Start on the first activation and from OnEnable after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace game
{
    public abstract class ItemsPanel : MonoBehaviour
    {
        public float itemSize;
        protected List<Image> Items;
        /// <summary>
        /// Filled only by AddGroup before PanelAwake, which consumes it and then clears it. Only
        /// the first entry becomes Items.
        /// </summary>
        private List<KeyValuePair<string, List<Image>>> GroupsAndNames = new List<KeyValuePair<string, List<Image>>>();
        protected GameObject Tip;
        protected List<Text> TipTexts = new List<Text>();
        /// <summary>
        /// Index of the image hovered last, used to fire an exit before the tip moves to a
        /// different image.
        /// </summary>
        private int lastIndex = 0;

        protected bool isFirstEnable = true;

        /// <summary>
        /// The list is filled in place by PanelAwake, so the caller's own reference receives the
        /// images.
        /// </summary>
        protected void AddGroup(string name, List<Image> group)
        {
            GroupsAndNames.Add(new KeyValuePair<string, List<Image>>(name, group));
        }

        protected void PanelAwake()
        {
            foreach (KeyValuePair<string, List<Image>> groupAndName in GroupsAndNames)
            {
                Transform group = transform.Find(groupAndName.Key);
                if (group != null)
                {
                    groupAndName.Value.AddRange(group.GetComponentsInChildren<Image>());
                }
            }
            Transform tipTransform = transform.Find("Tip");
            Tip = tipTransform.gameObject;
            TipTexts.AddRange(tipTransform.GetComponentsInChildren<Text>()); 
                        
            // Hides the tip at startup and lets the subclass reset through PanelOnMouseExit.
            OnMouseExit();

            if (GroupsAndNames.Count > 0)
            {
                Items = GroupsAndNames[0].Value;
            }

            GroupsAndNames.Clear();
        }

        private void OnEnable()
        {
            // Unity calls OnEnable before Start on the first activation, so skipping it here keeps
            // PanelOnEnable from running twice.
            if (isFirstEnable) return;

           PanelOnEnable();
        }

        void Start()
        {          
            isFirstEnable = false;
            PanelOnEnable();            
        }

        public void OnMouseExitImage()
        {
            OnMouseExit();
        }

        public void OnMouseDownImage(Image current)
        {
            int index = getIndexByImage(current);           
            if (index < 0) return;

            PanelOnMouseDown(index);
        }

        public void OnMouseOverImage(Image current)
        {
            int index = getIndexByImage(current);
            if (index < 0) return;
            // For example, moving from index 2 to index 5 runs OnMouseExit first, so the hooks see
            // the exit before the new hover.
            if (lastIndex != index) OnMouseExit();
            
            ShowTip(current.transform.position);
            PanelOnMouseOver(index);
            lastIndex = index;
        }

        /// <summary>
        /// Compares references in a linear scan and returns -1 for images outside Items, which both
        /// handlers then ignore.
        /// </summary>
        int getIndexByImage(Image image)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] == image) return i;
            }
            return -1;
        }

        internal virtual void ShowTip(Vector3 position)
        {
            if (Tip == null)
            {
                return;
            }
            Tip.transform.position = position;
            Tip.SetActive(true);
        }

        internal virtual void OnMouseExit()
        {           
             Tip.SetActive(false);
             PanelOnMouseExit();
        }

        internal virtual void PanelOnEnable()
        {
        }

        internal virtual void PanelOnMouseOver(int index)
        {

        }

        internal virtual void PanelOnMouseDown(int index)
        {

        }

        internal virtual void PanelOnMouseExit()
        {

        }
    }
}

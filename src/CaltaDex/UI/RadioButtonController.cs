using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// A group of toggles of which one at most is on, kept by the ToggleGroup on this object.
    /// The toggles are either the ToggleButtonControllers under this object (SetupComponent) or
    /// the ones registered one by one (RegisterButtonToggleGroup). ToggleButtonList keeps them in
    /// that order; Shuffle changes the order of the list, GetToggleButton always indexes the
    /// order of registration.
    /// </summary>
    public class RadioButtonController : UIBaseObjectController
    {
        /// <summary>Toggles of the group (shuffled order after ShuffleButtonList).</summary>
        public List<ToggleButtonController> ToggleButtonList = new List<ToggleButtonController>();

        /// <summary>Group that keeps one toggle on.</summary>
        public ToggleGroup Group;

        // Toggles in the order they were registered.
        private List<ToggleButtonController> registeredList = new List<ToggleButtonController>();

        protected override void Awake()
        {
            base.Awake();
            GetGroup();
        }

        /// <summary>
        /// Registers the toggles under this object, sets up toggle i with imageUINames[i] and puts
        /// them in the group. When none is on, the first active one is turned on.
        /// </summary>
        public void SetupComponent(string[] imageUINames)
        {
            GetGroup();
            ToggleButtonList.Clear();
            registeredList.Clear();
            foreach (ToggleButtonController toggle in GetComponentsInChildren<ToggleButtonController>(true))
            {
                RegisterButtonToggleGroup(toggle);
            }

            for (int i = 0; i < imageUINames.Length && i < registeredList.Count; i++)
            {
                registeredList[i].SetupComponent(imageUINames[i]);
            }

            if (GetActiveToggleIndex() == -1)
            {
                ToggleButtonController first = registeredList.FirstOrDefault(x => x.gameObject.activeSelf);
                if (first != null)
                {
                    first.ToggleComponent.isOn = true;
                }
            }
        }

        /// <summary>Adds a toggle to the group (once).</summary>
        public void RegisterButtonToggleGroup(ToggleButtonController toggle)
        {
            GetGroup();
            if (toggle == null || registeredList.Contains(toggle))
            {
                return;
            }
            registeredList.Add(toggle);
            ToggleButtonList.Add(toggle);
            toggle.ToggleComponent.group = Group;
        }

        /// <summary>Toggle number index in the order of registration.</summary>
        public ToggleButtonController GetToggleButton(int index)
        {
            return registeredList[index];
        }

        /// <summary>Position in ToggleButtonList of the toggle that is on, or -1.</summary>
        public int GetActiveToggleIndex()
        {
            for (int i = 0; i < ToggleButtonList.Count; i++)
            {
                if (ToggleButtonList[i] != null && ToggleButtonList[i].ToggleComponent.isOn)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The toggle that is on, or null.</summary>
        public ToggleButtonController GetActiveToggleComponent()
        {
            int index = GetActiveToggleIndex();
            if (index == -1)
            {
                return null;
            }
            return ToggleButtonList[index];
        }

        /// <summary>The text toggles that can be clicked, in list order.</summary>
        public TextToggleButtonController[] GetOnInteractableToggle()
        {
            return ToggleButtonList.OfType<TextToggleButtonController>().Where(x => IsInteractable(x)).ToArray();
        }

        public bool IsInteractable(TextToggleButtonController toggle)
        {
            return toggle != null && toggle.ToggleComponent.interactable;
        }

        /// <summary>Adds a listener to the value change of every toggle.</summary>
        public void SetAddListener(UnityAction<bool> call)
        {
            foreach (ToggleButtonController toggle in registeredList)
            {
                toggle.ToggleComponent.onValueChanged.AddListener(call);
            }
        }

        /// <summary>Puts ToggleButtonList in a random order.</summary>
        public void ShuffleButtonList()
        {
            for (int i = ToggleButtonList.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                ToggleButtonController tmp = ToggleButtonList[i];
                ToggleButtonList[i] = ToggleButtonList[j];
                ToggleButtonList[j] = tmp;
            }
        }

        /// <summary>Puts ToggleButtonList back in the order of registration.</summary>
        public void ShuffleResetButtonList()
        {
            ToggleButtonList.Clear();
            ToggleButtonList.AddRange(registeredList);
        }

        private void GetGroup()
        {
            if (Group == null)
            {
                Group = GetComponent<ToggleGroup>();
                if (Group == null)
                {
                    Group = gameObject.AddComponent<ToggleGroup>();
                }
            }
        }
    }
}

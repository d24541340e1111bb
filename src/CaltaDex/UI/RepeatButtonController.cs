/*
 * Raises onLongPress while the button is held. Pointer down restarts the timers, Update adds each
 * frame's time while isPointerDown holds, fires once at LongPressDelay, then once per
 * RepeatInterval. Releasing or leaving the button ends the repeat.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CaltaDex.UI
{
    /// <summary>
    /// Button that also repeats while held: after being pressed for LongPressDelay seconds it
    /// raises onLongPress, then again every RepeatInterval seconds until released or left.
    /// </summary>
    public class RepeatButtonController : ButtonController
    {
        private const float LongPressDelay = 0.5f;
        private const float RepeatInterval = 0.1f;

        public UnityEvent onLongPress = new UnityEvent();

        private float pressTime = 0f;
        private float repeatTime = 0f;
        private bool isLongPress = false;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            // Each press starts from zero, so the first long press always needs the full 0.5 s.
            pressTime = 0f;
            repeatTime = 0f;
            isLongPress = false;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            isLongPress = false;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            // Leaving the button ends the repeat.
            isPointerDown = false;
            isLongPress = false;
        }

        private void Update()
        {
            // Time stops counting while not held or not interactable.
            if (!isPointerDown || !IsInteractable())
            {
                return;
            }

            pressTime += Time.deltaTime;
            if (!isLongPress)
            {
                if (pressTime >= LongPressDelay)
                {
                    isLongPress = true;
                    // The first repeat then comes one RepeatInterval after the long press fires.
                    repeatTime = 0f;
                    onLongPress.Invoke();
                }
                return;
            }

            repeatTime += Time.deltaTime;
            if (repeatTime >= RepeatInterval)
            {
                // Subtracting keeps the leftover time: 0.13 s fires once and carries 0.03 s. A
                // long frame still fires at most once per Update.
                repeatTime -= RepeatInterval;
                onLongPress.Invoke();
            }
        }
    }
}

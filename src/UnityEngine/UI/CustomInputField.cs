using System;
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>
    /// The app's input field: a text with a caret and a selection, focused by ActivateInputField.
    /// No keyboard is opened; the text is changed through the text property.
    /// </summary>
    public class CustomInputField : Selectable
    {
        [SerializeField]
        private Text m_Placeholder;

        private string m_Text = string.Empty;

        private int m_SelectionAnchorPosition;
        private int m_SelectionFocusPosition;

        private Color m_SelectionColor;
        private Color m_CaretColor;

        private bool m_IsFocused;

        /// <summary>
        /// Only one field holds the focus, as the event system selects one object at a time.
        /// </summary>
        private static CustomInputField s_FocusedField;

        /// <summary>
        /// Setting the text clamps the caret and the selection to its new length.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                selectionAnchorPosition = m_SelectionAnchorPosition;
                selectionFocusPosition = m_SelectionFocusPosition;
            }
        }

        public int caretPosition
        {
            get { return selectionFocusPosition; }
            set
            {
                selectionAnchorPosition = value;
                selectionFocusPosition = value;
            }
        }

        public int selectionAnchorPosition
        {
            get { return m_SelectionAnchorPosition; }
            set { m_SelectionAnchorPosition = Math.Clamp(value, 0, m_Text.Length); }
        }

        public int selectionFocusPosition
        {
            get { return m_SelectionFocusPosition; }
            set { m_SelectionFocusPosition = Math.Clamp(value, 0, m_Text.Length); }
        }

        public Color selectionColor
        {
            get { return m_SelectionColor; }
            set { SetPropertyUtility.SetColor(ref m_SelectionColor, value); }
        }

        public Color caretColor
        {
            get { return m_CaretColor; }
            set { SetPropertyUtility.SetColor(ref m_CaretColor, value); }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
        }

        public bool isFocused
        {
            get { return m_IsFocused; }
        }

        /// <summary>
        /// Focuses the field, taking the focus from any other, and selects all its text; a field
        /// that is not interactable stays unfocused.
        /// </summary>
        public void ActivateInputField()
        {
            if (!interactable)
                return;

            if (s_FocusedField != null && s_FocusedField != this)
                s_FocusedField.DeactivateInputField();

            s_FocusedField = this;
            m_IsFocused = true;
            selectionAnchorPosition = 0;
            selectionFocusPosition = m_Text.Length;
        }

        public void DeactivateInputField()
        {
            if (s_FocusedField == this)
                s_FocusedField = null;

            m_IsFocused = false;
        }

        /// <summary>
        /// Moves the caret to the end; with shift only the selection's focus moves, extending the
        /// selection.
        /// </summary>
        public void MoveTextEnd(bool shift)
        {
            if (shift)
                selectionFocusPosition = m_Text.Length;
            else
                caretPosition = m_Text.Length;
        }

        protected virtual void Start()
        {
        }

        protected virtual void LateUpdate()
        {
        }
    }
}

/*
 * Keeps a text field focused so that text can be added and removed from outside it through
 * AddToCurrentPos and RemoveSelected. When the user focuses the field, LateUpdate sets LockFocus.
 * While it is locked, LateUpdate stores the caret and selection each frame, and if focus is lost
 * it refocuses the field through a coroutine that puts those stored positions back. Both editing
 * methods work on the positions stored in the last locked frame. Clearing LockFocus deactivates
 * the field and lets focus changes raise OnFocusUpdated again.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

namespace calrabex.view.ui
{
	public class InputFieldWithoutKeyboard : CustomInputField
	{
		public event Action<bool> OnFocusUpdated;
		public event Action OnPointerClick;
		
		#region Public Properties

		public Text Placeholder
		{
			get { return placeholder.gameObject.GetComponent<Text>(); }
		}

		public bool LockFocus
		{
			get { return lockFocus; }
			// Only a change from locked to unlocked deactivates the field; setting true just marks
			// focus to be held from the next LateUpdate.
			set
			{
				if (lockFocus && !value)
				{
					DeactivateInputField();
				}

				lockFocus = value;
			}
		}

		#endregion


		/// <summary>
		/// Preset true if we set focus for InputField programmatically
		/// </summary>
		private bool lockFocus = false;
		[Header("Edit")]
		[SerializeField]
		private bool showOnlyInFocus;
		[SerializeField]
		private Button removeBtn;
		[SerializeField]
		private Button caretToEndBtn;
		
		private bool isFocusedPrev;
		private int storeCaretPosition;
		private int beginSelection;
		private int endSelection;

		private Color storeSelectionColor;
		private Color storeCaretColor;

		private Coroutine activeteTFCorotine;


		public void AddToCurrentPos(string value)
		{
			// With a selection, the selected text is replaced: for "12345" with 1..3 selected and
			// value "9", RemoveSelected leaves "145" with beginSelection 1, then the insert gives
			// "1945" and the caret lands at 2.
			if (beginSelection != endSelection)
			{
				RemoveSelected();
				text = text.Insert(beginSelection, value);

				// The caret is moved past the typed value, which ends the selection.
				caretPosition = beginSelection + value.Length;
				
				return;
			}

			text = text.Insert(storeCaretPosition, value);
			caretPosition = storeCaretPosition + 1;
		}

		public void RemoveSelected()
		{
			if (beginSelection == endSelection && beginSelection == 0)
			{
				return;
			}
			
			if (text.Length == 0)
			{
				return;
			}
			
			if (beginSelection == endSelection)
			{
				// No selection acts as backspace: for "123" with the caret at 2, the character at
				// index 1 goes, leaving "13" with the caret at 1.
				text = text.Remove(beginSelection - 1, 1);
				caretPosition = beginSelection > 0 ? beginSelection - 1 : 0;
				return;
			}
			
			if (beginSelection > endSelection)
			{
				int temp = beginSelection;
				beginSelection = endSelection;
				endSelection = temp;
			}

			text = text.Remove(beginSelection, endSelection - beginSelection);
			caretPosition = beginSelection;
		}

		public void Clear()
		{
			text = String.Empty;
		}

		public void OnPointerClickHandler()
		{
			OnPointerClick?.Invoke();
		}


		protected override void Start()
		{
			// Store style
			storeSelectionColor = selectionColor;
			storeCaretColor = caretColor;
			
			// Hide buttons
			if (showOnlyInFocus)
			{
				RemoveBtnActive(false);
			}
			
			// Setup buttons
			caretToEndBtn.onClick.AddListener(OnCaretToEndHandler);

			removeBtn.onClick.AddListener(OnRemoveHandler);
			
			base.Start();
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			
			// Lock focus if needed
			if (LockFocus)
			{
				// Set field focus
				if (!isFocused && activeteTFCorotine == null)
				{
					activeteTFCorotine = StartCoroutine(ActivateInputFieldWithoutSelection());
				}
				else
				{
					if (activeteTFCorotine == null)
					{
						// Store caret & selection position in the field
						storeCaretPosition = caretPosition;

						beginSelection = selectionAnchorPosition;
						endSelection = selectionFocusPosition;
					}
				}
				
				return;
			}
			
			if (isFocused != isFocusedPrev)
			{
				if (showOnlyInFocus)
				{
					RemoveBtnActive(isFocused);
				}

				OnFocusUpdated?.Invoke(isFocused);
			}
			
			// Gaining focus locks it, so from the next frame the locked branch above runs instead
			// of this one.
			if (isFocused && !isFocusedPrev)
			{
				isFocusedPrev = true;

				LockFocus = true;
			}
			else if (!isFocused && isFocusedPrev)
			{
				isFocusedPrev = false;
			}
		}
		
		private IEnumerator ActivateInputFieldWithoutSelection()
		{
			ActivateInputField();
			
			// Activation can select the whole text, so caret and selection are made transparent
			// while the stored positions are put back over the next two frames.
			selectionColor = new Color(storeSelectionColor.r, selectionColor.g, selectionColor.b, 0.0f);

			caretColor = new Color(storeCaretColor.r, storeCaretColor.g, storeCaretColor.b, 0.0f);
			
			// Move text to end
			yield return new WaitForEndOfFrame();
			
			MoveTextEnd(false);
			
			// Return text to caret position
			yield return new WaitForEndOfFrame();
			
			caretPosition  = storeCaretPosition;
			selectionAnchorPosition = beginSelection;
			selectionFocusPosition = endSelection;
			
			selectionColor = storeSelectionColor;

			caretColor = storeCaretColor;

			RemoveBtnActive(true);

			activeteTFCorotine = null;
		}

		private void RemoveBtnActive(bool flag)
		{
			removeBtn.gameObject.SetActive(flag);
		}

		private void OnCaretToEndHandler()
		{
			if (!isFocused)
			{
				ActivateInputField();
			}
			else
			{
				caretPosition = text.Length;
			}
		}

		private void OnRemoveHandler()
		{
			if (!isFocused)
			{
				ActivateInputField();
			}
			else
			{
				RemoveSelected();
			}
		}
	}
}

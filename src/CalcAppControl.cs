/*
 * Drives an on-screen calculator. Digit presses build a text buffer, operator presses parse it
 * into a two-slot operand array, and EqualButtonClicked applies the stored operator and shows the
 * result. The field step (1 or 2) picks which slot the next parse fills, so a second operator
 * press evaluates the pending pair first and carries the result forward as the left operand.
 * HexButtonClicked rewrites the display in another base and locks the digit and operator buttons
 * until ResetAllButtons unlocks them. Every button handler acts only while
 * GameController.me.IsTouchAvailable is true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System;

public class CalcAppControl : MonoBehaviour
{
	public static CalcAppControl me;

	public CanvasGroup AppCV;
	public TextMeshProUGUI NumText;

	/// <summary>
	/// Digits typed since the last operator, equals or clear; while it is empty, the next operator
	/// press reuses result.
	/// </summary>
	string buffer = string.Empty;
	/// <summary>
	/// Set from the first character of the pressed operator's text; the space stored on reset
	/// matches no case in EqualButtonClicked.
	/// </summary>
	char op;
	double[] operand = new double[2];
	double result = 0f;

	/// <summary>
	/// 1 while the left operand is pending and 2 while the right one is; operand[step - 1] is the
	/// slot filled next.
	/// </summary>
	int step = 1;

	public Button NumButton0;
	public Button NumButton1;
	public Button NumButton2;
	public Button NumButton3;
	public Button NumButton4;
	public Button NumButton5;
	public Button NumButton6;
	public Button NumButton7;
	public Button NumButton8;
	public Button NumButton9;

	public Button OperationButton1;
	public Button OperationButton2;
	public Button OperationButton3;
	public Button OperationButton4;
	public Button OperationButton5;
	public Button OperationButton6;
	public Button OperationButton7;
	public Button OperationButton8;

	// Use this for initialization
	void Awake()
	{
		me = this;
	}

	void Start()
	{
		// Matches the 0.7 scale AppStopIE shrinks to, so AppStartIE grows the panel from 0.7 to 1.
		gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
	}

	public void AppStart()
	{
		// Started by name, so renaming AppStartIE breaks this call without a compile error.
		StartCoroutine("AppStartIE");
	}
	IEnumerator AppStartIE()
	{
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;

		NumText.text = string.Empty;
		// With nothing typed, ResetAllButtons also clears the operands, operator and step.
		buffer = string.Empty;
		ResetAllButtons();

		iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));


		// Touch is enabled only after the 0.3 second tween, so every handler ignores taps during
		// the fade-in.
		yield return new WaitForSeconds(0.3f);

		GameController.me.liveScreen = GameController.LiveScreen.CALC;
		GameController.me.IsTouchAvailable = true;

		UnderBarControl.me.ShowBar();
	}


	public void AppStop()
	{
		StartCoroutine("AppStopIE");
	}
	IEnumerator AppStopIE()
	{
		GameController.me.IsTouchAvailable = false;

		// Touch goes off first so no handler runs while the panel shrinks and fades.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));

		UnderBarControl.me.HideBar();
		KeyPadControl.me.HidePad();

		yield return new WaitForSeconds(0.3f);

		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
	}


	/// <summary>
	/// iTween calls this by name through the onupdate hook with each tweened alpha, so it must
	/// match the string passed to ValueTo.
	/// </summary>
	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	public void NumButtonClicked(string num)
	{
		if (GameController.me.IsTouchAvailable)
		{
			// A lone 0 is kept as an operand; more zeros in front would be harmless anyway, since the parse drops them.
			if (num == "0" && buffer == "0")
			{
				return;
			}

			buffer = buffer + num;
			NumText.text = buffer;
		}
	}

	public void OperationButtonClicked(string operationText)
	{
		if (GameController.me.IsTouchAvailable)
		{
			// With nothing typed, the last result stands in, so an operator pressed right after
			// equals chains from that result.
			if (buffer.Length == 0)
			{
				operand[step - 1] = result;
			}
			else
			{
				operand[step - 1] = double.Parse(buffer);
			}

			// Example: for 3 + 4 *, the + press stores 3 and moves to step 2. The * press stores
			// 4, EqualButtonClicked computes 7 with the pending '+', and 7 becomes operand[0].
			// Step is then set back to 2 because EqualButtonClicked had reset it to 1.
			if (step == 2)
			{
				EqualButtonClicked();
				operand[0] = result;
				step = 2;
			}
			else
			{
				NumText.text = operand[0].ToString();
				step++;
			}

			// Taken after the pending pair is worked out with the previous operator.
			op = operationText[0];
			buffer = string.Empty;
		}
	}

	public void EqualButtonClicked()
	{
		if (GameController.me.IsTouchAvailable)
		{
			// With an empty buffer, operand[1] keeps its previous value.
			if (buffer.Length != 0)
			{
				operand[1] = double.Parse(buffer);
			}

			// Double arithmetic gives infinity or NaN on division by zero rather than throwing; an
			// op that matches no case leaves result unchanged.
			switch (op)
			{
				case '+':
					result = operand[0] + operand[1];
					break;
				case '-':
					result = operand[0] - operand[1];
					break;
				case '*':
					result = operand[0] * operand[1];
					break;
				case '/':
					result = operand[0] / operand[1];
					break;
				default:
					break;
			}

			NumText.text = result.ToString();
			step = 1;

			buffer = string.Empty;
		}
	}

	/// <summary>
	/// numberBase picks base 2, 8 or 16. A typed number beyond Int64 range is left as it is.
	/// </summary>
	public void HexButtonClicked(int numberBase)
	{
		if (GameController.me.IsTouchAvailable)
		{
			// Needs freshly typed digits and display text that parses as Int64; a computed result
			// has an empty buffer and is left alone.
			if (buffer.Length == 0 || !long.TryParse(NumText.text, out _))
			{
				return;
			}

			if (numberBase == 2)
			{
				//Int64로 형변환을 한번 해주고
				long iGetValue = Convert.ToInt64(NumText.text);

				long iQuotient;
				int iRemainder;
				char[] arChar;

				string sBinary = string.Empty;

				// Repeated division by 2 collects remainders least significant first, e.g. 6 gives
				// "011", which the reverse below turns into "110".
				while (iGetValue > 0)
				{
					iRemainder = (int)(iGetValue % 2);
					iQuotient = iGetValue / 2;
					sBinary = sBinary + iRemainder;
					iGetValue = iQuotient;
				}

				arChar = sBinary.ToCharArray();
				Array.Reverse(arChar);
				sBinary = new string(arChar);

				NumText.text = sBinary;
			}

			if (numberBase == 8)
			{
				long num8 = Convert.ToInt64(NumText.text);
				// Base 8 output writes octal digits, e.g. 64 becomes "100"; the "X" format below
				// gives uppercase hex, e.g. 255 becomes "FF".
				NumText.text = Convert.ToString(num8, 8);
			}

			if (numberBase == 16)
			{
				long num16 = Convert.ToInt64(NumText.text);
				NumText.text = num16.ToString("X");
			}

			// The digit and operator buttons stay disabled until ResetAllButtons runs from
			// ClearButtonClicked or AppStartIE.
			OnlyClearButton();
		}
	}

	public void ClearButtonClicked()
	{
		if (GameController.me.IsTouchAvailable)
		{
			// With nothing typed, clear wipes the whole calculation. With typed digits it first
			// drops the buffer, and ResetAllButtons then finds the buffer empty and resets step,
			// operands, operator and result too.
			if (buffer.Length == 0)
			{
				step = 1;
				operand[0] = operand[1] = 0d;
				op = ' ';
				result = 0d;
			}
			else
			{
				buffer = string.Empty;
			}

			NumText.text = buffer;

			ResetAllButtons();

		}
	}

	void OnlyClearButton()
	{
		NumButton0.interactable = false;
		NumButton1.interactable = false;
		NumButton2.interactable = false;
		NumButton3.interactable = false;
		NumButton4.interactable = false;
		NumButton5.interactable = false;
		NumButton6.interactable = false;
		NumButton7.interactable = false;
		NumButton8.interactable = false;
		NumButton9.interactable = false;

		OperationButton1.interactable = false;
		OperationButton2.interactable = false;
		OperationButton3.interactable = false;
		OperationButton4.interactable = false;
		OperationButton5.interactable = false;
		OperationButton6.interactable = false;
		OperationButton7.interactable = false;
		OperationButton8.interactable = false;
	}


	void ResetAllButtons()
	{
		NumButton0.interactable = true;
		NumButton1.interactable = true;
		NumButton2.interactable = true;
		NumButton3.interactable = true;
		NumButton4.interactable = true;
		NumButton5.interactable = true;
		NumButton6.interactable = true;
		NumButton7.interactable = true;
		NumButton8.interactable = true;
		NumButton9.interactable = true;

		OperationButton1.interactable = true;
		OperationButton2.interactable = true;
		OperationButton3.interactable = true;
		OperationButton4.interactable = true;
		OperationButton5.interactable = true;
		OperationButton6.interactable = true;
		OperationButton7.interactable = true;
		OperationButton8.interactable = true;

		if (buffer.Length == 0)
		{
			step = 1;
			operand[0] = operand[1] = 0d;
			op = ' ';
			result = 0d;
		}
		else
		{
			buffer = string.Empty;
		}

		NumText.text = buffer;
	}
}

/*
 * Fills one row of a call list from a CallHistory entry. CallInfo picks the direction icon, the
 * name or number text, the duration or status label and the date text, and it stores the entry's
 * IntForEvent. ButtonClicked later forwards that stored value to AchievementControl.
 */
using UnityEngine;

public class CallListButton : MonoBehaviour
{
	public UnityEngine.UI.Image Icon;
	public Sprite Receive, CallOut, Bounce;
	public TMPro.TextMeshProUGUI Name, Time, Date;

	int intForEvent = 0;
	// Start is called before the first frame update
	void Start()
	{
		Name.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
	}

	// Update is called once per frame
	void Update()
	{

	}
	public void CallInfo(CallHistory call)
	{

		if (call.RCM == 1)
		{
			Icon.sprite = Receive;
		}
		else if (call.RCM == 2)
		{
			Icon.sprite = CallOut;
		}
		else
		{
			Icon.sprite = Bounce;
		}

		// A null Name is not equal to string.Empty, so it takes the name branch.
		if (call.Name == string.Empty)
		{
			// When there is no name, the number is shown in a pixel font tag at a larger size.
			Name.text = "<font=\"Pixel Millennium SDF\">" + call.Number;
			Name.fontSize = 8;
		}
		else
		{
			Name.text = call.Name;
			Name.fontSize = 6;
		}
		// Answered is checked first, so an answered call with RCM 3 shows its elapsed time and not
		// the LB_FIRST_MC label.
		if (call.Answered)
		{
			Time.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
			Time.text = call.TimeElapsed;
			Time.fontSize = 8;
		}
		else if (call.RCM == 3)
		{
			Time.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
			Time.text = I2.Loc.ScriptLocalization.Get("LB_FIRST_MC");
			Time.fontSize = 6;
		}
		else
		{
			Time.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
			Time.text = I2.Loc.ScriptLocalization.Get("LB_CALL_NA");
			Time.fontSize = 6;
		}

		System.TimeSpan sinceCall = ClockController.me.GetDateTime() - call.CallDate;
		// Days is 0 for any gap under 24 hours, not only for the same calendar day: a call at
		// 23:00 seen at 09:00 the next day still shows just the time.
		if (sinceCall.Days == 0)
		{
			Date.text = call.CallDate.ToShortTimeString();
		}
		else
		{
			Date.text = call.CallDate.ToString("yyyy-MM-dd");
		}
		intForEvent = call.IntForEvent;

	}

	public void ButtonClicked()
	{
		// The event value comes from the last CallInfo call and defaults to 0 if none was made.
		if (GameController.me.IsTouchAvailable)
			AchievementControl.me.AchievedOrNot(intForEvent, false);
	}
}

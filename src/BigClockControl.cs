/*
 * Renders the large clock face. It reads the current time from ClockController and shows hours and
 * minutes as four digit sprites. It also writes a date line whose weekday is abbreviated in a
 * culture picked from the active I2 Localization language. Start sets the date font and draws
 * once, and ChangeSprites can be called again to redraw the face.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Globalization;

public class BigClockControl : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Assigned in Awake, so it holds whichever instance woke last; other scripts reach the clock
    /// through it.
    /// </summary>
    public static BigClockControl me;

    #endregion

    #region UI Elements

    /// <summary>
    /// Indexed directly by a decimal digit, so it needs at least ten entries, ordered 0 to 9.
    /// </summary>
    public Sprite[] NumSprites;

    /// <summary>
    /// Left to right these show hour tens, hour units, minute tens and minute units.
    /// </summary>
    public Image FirstNum;
    public Image SecondNum;
    public Image ThirdNum;
    public Image FourthNum;

    public TextMeshProUGUI DateText;

    #endregion

    private void Awake()
    {
        me = this;
    }

    private void Start()
    {
        // Only the base font of the date line is set here; some weekday branches below override it
        // for their span with a rich-text font tag.
        DateText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
        ChangeSprites();
    }

    public void ChangeSprites()
    {
        System.DateTime dt = ClockController.me.GetDateTime();

        // Splits each two-digit field into tens and units. For example, 21:05 gives 2, 1, 0, 5.
        // Hours run 0 to 23, so the first sprite index is never above 2.
        int hourTens = dt.Hour / 10;
        int hourUnits = dt.Hour % 10;
        int minuteTens = dt.Minute / 10;
        int minuteUnits = dt.Minute % 10;

        FirstNum.sprite = NumSprites[hourTens];
        SecondNum.sprite = NumSprites[hourUnits];
        ThirdNum.sprite = NumSprites[minuteTens];
        FourthNum.sprite = NumSprites[minuteUnits];

        // Builds the fixed part as zero-padded year. month. day. followed by an opening
        // parenthesis. Every branch below appends the upper-cased weekday abbreviation and the
        // closing parenthesis, giving a shape like yyyy. MM. dd. (MON).
        DateText.text = string.Format("{0:yyyy}. {0:MM}. {0:dd}. (", dt);
        if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
        {
            DateText.text += dt.ToString("ddd", new CultureInfo("en-US")).ToUpper() + ")";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Italian")
        {
            DateText.text += dt.ToString("ddd", new CultureInfo("it-IT")).ToUpper() + ")";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            // This branch and the others with a font tag wrap the weekday in TextMesh Pro rich
            // text. The tag switches that span alone to the named font asset at size 6, while the
            // rest of the line keeps the pixel font.
            DateText.text += "<font=\"PixelMplus10-Regular SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("ja-JP")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese")
        {
            DateText.text += "<font=\"NotoSansCJKsc-Regular SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("zh-CN")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Korean")
        {
            DateText.text += "<font=\"NanumBarunGothic SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("ko-KR")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Spanish")
        {
            DateText.text += dt.ToString("ddd", new CultureInfo("es-ES")).ToUpper() + ")";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Turkish")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("tr-TR")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Polish")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("pl-PL")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Russian")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("ru-RU")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "German")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("de-DE")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "French")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("fr-FR")).ToUpper() + "</size></font>)";
        }
        else if (I2.Loc.LocalizationManager.CurrentLanguage == "Portuguese")
        {
            DateText.text += "<font=\"Replica_all SDF\"><size=6>" + dt.ToString("ddd", new CultureInfo("pt-BR")).ToUpper() + "</size></font>)";
        }
        else
        {
            // Any language not matched above falls back to the en-US abbreviation with no font
            // tag.
            DateText.text += dt.ToString("ddd", new CultureInfo("en-US")).ToUpper() + ")";
        }
    }
}

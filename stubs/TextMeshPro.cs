// Stand-in for TextMeshPro (TMPro): text components and the input field with their text, colour,
// visible-character count and SetText's {0} formatting. Not TextMeshPro's code: written from the
// game's calls.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;

        /// <summary>{0} takes the number; {0:N} takes it with N decimals.</summary>
        public void SetText(string format, float arg0)
        {
            text = Regex.Replace(format ?? "", @"\{0(?::(\d))?\}", m => m.Groups[1].Success
                ? arg0.ToString("F" + m.Groups[1].Value, CultureInfo.InvariantCulture) : arg0.ToString(CultureInfo.InvariantCulture));
        }

        public override string Describe()
        {
            var shown = text.Length > maxVisibleCharacters ? text.Substring(0, maxVisibleCharacters) : text;
            return string.Format("\"{0}\"{1}", shown, color.a < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", color.a) : "");
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text = "";
        public override string Describe() { return "input \"" + text + "\""; }
    }
}

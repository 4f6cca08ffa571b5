/*
 * Turns a credits text asset into label text and sets up its scroll. Start fills the label. It
 * then aims the scroll tween at label height plus 256 and gives it a duration of height / 50.
 * LoadCredits skips lines starting with #, turns lines starting with [ into coloured headers, and
 * copies other lines. Reset replays the scroll and Stop disables it.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

public class Credits : MonoBehaviour
{
    /// <summary>
    /// The leading newline plus the "\n" appended at use leave a blank line before each header; [-]
    /// closes the NGUI colour tag.
    /// </summary>
    private const string CategoryHeaderFormat = "\n[fb9e28]{0}[-]";

    public UILabel label;
    public TweenPosition tweenScroll;

    public TextAsset credits;

    void Start()
    {
        if (label == null)
        label = GetComponent<UILabel>();
        if (label != null)
        label.text = LoadCredits(credits);

        // For example, a label 1000 high scrolls to y 1256 over 20 seconds, about 50 units per
        // second.
        tweenScroll.to = new Vector3(0, label.height + 256, 0);
        tweenScroll.duration = label.height / 50f;
    }

    private string LoadCredits(TextAsset credits)
    {
        StringReader reader = new StringReader(credits.text);
        StringBuilder stringBuilder = new StringBuilder();

        string line = null;

        // while we can still read lines.
        while((line = reader.ReadLine()) != null)
        {
            // remove floating whitespaces.
            line = line.Trim();

            if (line.StartsWith("#"))
            {
                // ignore comments.
            }
            else if (line.StartsWith("["))
            {
                // category header
                string header = line.Trim(new char[] { '[', ']' });
                stringBuilder.AppendFormat(CategoryHeaderFormat + "\n", header);
            }
            else
            {
                // normal line
                stringBuilder.AppendLine(line);
            }
        }

        // The final Trim drops the newline that a header on the first line would leave.
        return stringBuilder.ToString().Trim();
    }

    public void Reset()
    {
    	tweenScroll.ResetToBeginning();
    	tweenScroll.PlayForward();
    }

    public void Stop()
    {
    	// TitleScreen's credits loop treats a disabled scroll tween as finished and closes the
    	// credits.
    	tweenScroll.enabled = false;
    }
}

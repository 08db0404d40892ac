// Stand-in for the Rate Box plug-in (PaperPlaneTools): it keeps the prompt's texts, and Show()
// logs the prompt instead of opening a store's rating dialog.
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBoxTextSettings
    {
        public string Title;
        public string Message;
        public string RateButtonTitle;
        public string PostponeButtonTitle;
        public string RejectButtonTitle;
    }

    public class RateBox
    {
        public static RateBox Instance = new RateBox();
        public RateBoxTextSettings DefaultTextSettings = new RateBoxTextSettings();

        public void Show()
        {
            RateBoxTextSettings t = DefaultTextSettings;
            Debug.Log("Rate Box: " + t.Title + " / " + t.Message + " [" + t.RateButtonTitle + "] [" + t.PostponeButtonTitle + "] [" + t.RejectButtonTitle + "]");
        }
    }
}

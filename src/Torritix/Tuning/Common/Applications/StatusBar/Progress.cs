/*
 * Observable model for the status bar's progress indicator. It holds visibility, current value,
 * maximum and message text. Each setter stores the new value and raises a property change only
 * when the value actually differs, so bindings are not refreshed by repeated identical
 * assignments.
 */
using System;
using System.Waf.Foundation;

namespace Torritix.Tuning.Common.Applications.StatusBar
{
    public class Progress : Model
    {
        /// <summary>
        /// The constants must match the property names exactly, because bound views find the
        /// changed property through these strings.
        /// </summary>
        private const string C_Prop_Visible = "Visible";
        private const string C_Prop_CurrentProgress = "CurrentProgress";
        private const string C_Prop_ProgressMax = "ProgressMax";
        private const string C_Prop_ProgressMessage = "ProgressMessage";

        private bool FVisible;
        private int FCurrentProgress;
        private int FProgressMax;
        private string FProgressMessage;

        public bool Visible
        {
            get
            {
                return FVisible;
            }
            set
            {
                // Equal values return without notifying, so setting false on an already hidden bar
                // raises nothing.
                if (FVisible != value)
                {
                    FVisible = value;
                    RaisePropertyChanged(C_Prop_Visible);
                }
            }
        }
        public int CurrentProgress
        {
            get
            {
                return FCurrentProgress;
            }
            set
            {
                // No range check is made here; the value is not clamped to ProgressMax or to zero.
                if (FCurrentProgress != value)
                {
                    FCurrentProgress = value;
                    RaisePropertyChanged(C_Prop_CurrentProgress);
                }
            }
        }
        public int ProgressMax
        {
            get
            {
                return FProgressMax;
            }
            set
            {
                if (FProgressMax != value)
                {
                    FProgressMax = value;
                    RaisePropertyChanged(C_Prop_ProgressMax);
                }
            }
        }
        public string ProgressMessage
        {
            get
            {
                return FProgressMessage;
            }
            set
            {
                // String inequality compares text, so assigning identical text does not notify,
                // while null and empty string count as different values.
                if(FProgressMessage != value)
                {
                    FProgressMessage = value;
                    RaisePropertyChanged(C_Prop_ProgressMessage);
                }
            }
        }
    }
}

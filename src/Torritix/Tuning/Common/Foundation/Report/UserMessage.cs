namespace Torritix.Tuning.Common.Foundation.Report
{
    /// <summary>
    /// What a failed input check reports to the user
    /// </summary>
    public class UserMessage
    {
        public UserMessage(string aText)
        {
            Text = aText;
        }

        public string Text { get; private set; }
    }
}

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// Where a search of the main tab is sent
    /// </summary>
    public enum SearchEngine
    {
        HelpDocument,
        HelpKnowledgeBase,
        QuestOnlineHelp,
        ToadWorld,
        Web
    }
}

namespace Torritix.Tuning.Common.Applications
{
    /// <summary>
    /// It's used to represented search item's type.
    /// </summary>
    public enum SearchItemType
    {
        /// <summary>
        /// The search item is a group type
        /// </summary>
        Group,

        /// <summary>
        /// THe search item is a item type
        /// </summary>
        Item
    }

    /// <summary>
    /// Search URL Types
    /// </summary>
    public enum SearchURL
    {
        /// <summary>
        /// Help document
        /// </summary>
        HelpDocument,

        /// <summary>
        /// Help document search knowledge base
        /// </summary>
        HelpKnowledgeBase,

        /// <summary>
        /// Help document search by Help Ceter
        /// </summary>
        Help,

        /// <summary>
        /// ToadWorld
        /// </summary>
        ToadWorld,

        /// <summary>
        /// Search ToadWorld Forum 
        /// </summary>
        ToadForums,

        /// <summary>
        /// Search ToadWorld Blogs 
        /// </summary>
        ToadBlogs,

        /// <summary>
        /// Search ToadWorld Ideas
        /// </summary>
        ToadIdeas,

        /// <summary>
        /// Search ToadWorld Wikis
        /// </summary>
        ToadWikis,

        /// <summary>
        /// Search ToadWorld Media 
        /// </summary>
        ToadMedia,

        /// <summary>
        /// Search ToadWorld Comments 
        /// </summary>
        ToadComments,

        /// <summary>
        /// Search ToadWorld for Content 
        /// </summary>
        ToadContent,

        /// <summary>
        /// Search ToadWorld Topics 
        /// </summary>
        ToadTopics,

        /// <summary>
        /// Search ToadWorld Users 
        /// </summary>
        ToadUsers,

        /// <summary>
        /// Search ToadWorld Groups 
        /// </summary>
        ToadGroups,

        /// <summary>
        /// Search ToadWorld Statuses 
        /// </summary>
        ToadStatuses,

        /// <summary>
        /// Search the Web
        /// </summary>
        SearchWeb
    }

    /// <summary>
    /// Check direction with endwith "\" or not
    /// </summary>
    public enum CheckDirectory
    {
        /// <summary>
        /// Only read the path 
        /// </summary>
        Read,

        /// <summary>
        /// Write the invalid length and invalid char into path
        /// </summary>
        Write
    }

    /// <summary>
    /// Validate result of path part in get filename
    /// </summary>
    public enum PathValidateResult
    {
        /// <summary>
        /// No Error
        /// </summary>
        NoErrorWarn,

        /// <summary>
        /// Directory error which will pop the error window
        /// </summary>
        ErrorPopErrorWindow,

        /// <summary>
        /// Directory error which will display the error in other form
        /// </summary>
        ErrorWarnDoNotPopErrorWindow,

        /// <summary>
        /// Directory validated ok but have warning info,will pop warning window
        /// </summary>
        WarnPopWarnWindow
    }

    /// <summary>
    /// ToolbarContentPresenter glyph type
    /// </summary>
    public enum ToolBarGlyphType
    {
        /// <summary>
        /// Toolbar's icon is "Optimize" function 
        /// </summary>
        SendToOptimize,
        /// <summary>
        /// Toolbar's icon is "Cut" function 
        /// </summary>
        Cut,

        /// <summary>
        /// Toolbar's icon is "Copy" function 
        /// </summary>
        Copy,

        /// <summary>
        /// Toolbar's icon is "Paste" function 
        /// </summary>
        Paste,

        /// <summary>
        /// Toolbar's icon is "Delete" function 
        /// </summary>
        Delete,

        /// <summary>
        /// Toolbar's icon is "Save" function 
        /// </summary>
        Save,

        /// <summary>
        /// Toolbar's icon is "Print" function 
        /// </summary>
        Print,

        /// <summary>
        /// Toolbar's icon is "View SQL" function 
        /// </summary>
        ViewSQL,

        /// <summary>
        /// Toolbar's icon is "View Obj SQL" function 
        /// </summary>
        ViewObjSQL,

        /// <summary>
        /// Toolbar's icon is "Enable" function 
        /// </summary>
        Enable,

        /// <summary>
        /// Toolbar's icon is "Disable" function 
        /// </summary>
        Disable,

        /// <summary>
        /// Toolbar's icon is "Validate" function 
        /// </summary>
        Validate,

        /// <summary>
        /// Toolbar's icon is "Drop" function 
        /// </summary>
        Drop,

        /// <summary>
        /// Toolbar's icon is "Refresh" function 
        /// </summary>
        Refresh,
        /// <summary>
        /// Toolbar's icon is "Migration" function 
        /// </summary>
        Migrate,
        /// <summary>
        /// Toolbar's icon is "Import" function 
        /// </summary>
        Import,
        /// <summary>
        /// Toolbar's icon is "Export" function 
        /// </summary>
        Export,
        /// <summary>
        /// Toolbar's icon is "ShowFilter" function 
        /// </summary>
        ShowFilter,
        /// <summary>
        /// Toolbar's icon is "HideFilter" function 
        /// </summary>
        HideFilter,
    }
}

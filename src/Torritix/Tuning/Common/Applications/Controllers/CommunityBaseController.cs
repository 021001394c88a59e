/*
 * Drives a browser-like view model, chosen from the container by the current database type, and
 * gives it navigation commands and a list of visited addresses. Initialize must run before
 * SaveLinksXML, because it sets the default address, attaches the commands and builds the history
 * file path. Until then linkHistory is empty and saving does nothing. The history holds each
 * address once and is read from and written to an XML file of Items, Links and Link elements.
 * Shutdown releases the view model export and clears the field, so it is the last call.
 */
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Business;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Xml;
using System.Waf.Applications;
using Torritix.Tuning.Common.Business.DebugLog;
using System.IO;
using System.Text;

namespace Torritix.Tuning.Common.Applications.Controllers
{
  [Export]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class CommunityBaseController : Controller
  {
    readonly CompositionContainer FContainer;
    /// <summary>
    /// Lazy export whose contract name comes from the database type; Shutdown releases it and sets
    /// it to null.
    /// </summary>
    Lazy<CommunityBaseViewModel> FCommunityViewModel;
    readonly DelegateCommand FGoToToadWorld;
    readonly DelegateCommand FGoToCommunity;
    readonly DelegateCommand FGoToAsOffline;
    readonly DelegateCommand FGoToInputtedURL;
    readonly DelegateCommand FDocumentLoadCompleted;
    /// <summary>
    /// Full path of the history file, set only in LoadLinksHistoryXML; while it is empty,
    /// SaveLinksXML writes nothing.
    /// </summary>
    private string linkHistory = "";
    private string LinksXML = "linksHistory.xml";
    /// <summary>
    /// Optional callback told whether the browser is navigating; when it is null, no one is
    /// notified.
    /// </summary>
    public Action<bool>FOnBrowserStatusChangedAction;

    [ImportingConstructor]
    public CommunityBaseController(CompositionContainer aContainer)
    {
      FContainer = aContainer;
      // The contract name is the database type's string form, so each database type can export its
      // own view model.
      FCommunityViewModel = FContainer.GetExport<CommunityBaseViewModel>(TBaseCommon.DatabaseType.ToString());
      FGoToToadWorld = new DelegateCommand(GoToToadWorld);
      FGoToCommunity = new DelegateCommand(GoToCommunity);
      FGoToAsOffline = new DelegateCommand(GoToAsOffline);
      FDocumentLoadCompleted = new DelegateCommand(DocumentLoadCompleted);
      // The Go command is enabled only when the entered text is not blank.
      FGoToInputtedURL = new DelegateCommand(GoToInputtedURL, CanGoToInputtedURL);
      // A weak listener, so the view model's PropertyChanged subscription does not keep this
      // controller alive.
      AddWeakEventListener(FCommunityViewModel.Value, CommunityViewModelPropertyChanged);
    }

    public void Initialize()
    {
      // An address already set on the view model is kept; only a blank one is replaced by the
      // default.
      if (string.IsNullOrWhiteSpace(FCommunityViewModel.Value.CurrentURL))
        FCommunityViewModel.Value.CurrentURL = TBaseCommon.GetDefaultURL();

      FCommunityViewModel.Value.DocumentLoadCompleted = FDocumentLoadCompleted;
      FCommunityViewModel.Value.CommandOffline = FGoToAsOffline;
      FCommunityViewModel.Value.CommandToadWorld = FGoToToadWorld;
      FCommunityViewModel.Value.CommandCommunity = FGoToCommunity;
      FCommunityViewModel.Value.CommandGo = FGoToInputtedURL;
      LoadLinksHistoryXML();
    }

    public void Run()
    {

    }

    public object GetView()
    {
      return FCommunityViewModel.Value.View;
    }

    public void Shutdown()
    {
      FContainer.ReleaseExport(FCommunityViewModel);
      FCommunityViewModel = null;
    }

    public void SaveLinksXML()
    {
      if (string.IsNullOrWhiteSpace(linkHistory)) return;
      // The whole file is rewritten each time with the current list, in list order.
      using (XmlTextWriter WriteXML = new XmlTextWriter(linkHistory, Encoding.UTF8))
      {
        WriteXML.Formatting = Formatting.Indented;
        WriteXML.WriteStartElement("Items");
        WriteXML.WriteAttributeString("version", "1.0");

        WriteXML.WriteStartElement("Links");
        foreach (string item in FCommunityViewModel.Value.HistoryURLList)
          WriteXML.WriteElementString("Link", item);

        WriteXML.WriteEndElement();
        WriteXML.WriteEndElement();
        WriteXML.Close();
      }
    }

    public void GoToToadWorld()
    {
      // Without a connection the local page is shown instead.
      if (!TBaseCommon.ConnectedToInternet())
      {
        GoToAsOffline();
        return;
      }
      FCommunityViewModel.Value.CurrentURL = "http://community-portal.example";
    }

    public void SetCurrentURL(string aURL)
    {
      FCommunityViewModel.Value.CurrentURL = aURL;
    }

    public void GoToCommunity()
    {
      if (!TBaseCommon.ConnectedToInternet())
      {
        GoToAsOffline();
        return;
      }
      FCommunityViewModel.Value.CurrentURL = FCommunityViewModel.Value.CommunityURL;
    }

    void CommunityViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Copies each new address into the editable address box, so the box shows where the browser
      // went.
      if (e.PropertyName == "CurrentURL")
        FCommunityViewModel.Value.EditorURL = FCommunityViewModel.Value.CurrentURL;
      if (e.PropertyName.Equals("IsNavigating"))
        BrowserStatusChanged(FCommunityViewModel.Value.IsNavigating);
    }

    /// <summary>
    /// Overridable; the base version forwards to the callback only when one is set.
    /// </summary>
    protected virtual void BrowserStatusChanged(bool aIsNavigating)
    {
      if (FOnBrowserStatusChangedAction != null)
        FOnBrowserStatusChangedAction(aIsNavigating);
    }

    /// <summary>
    /// Runs through the command handed to the view model as DocumentLoadCompleted and records the
    /// current address in the history.
    /// </summary>
    void DocumentLoadCompleted()
    {
      AddNewItem(FCommunityViewModel.Value.CurrentURL);
    }

    /// <summary>
    /// If no internet Access go to a Local browser file.
    /// </summary>
    private void GoToAsOffline()
    {
      string lHomeDIR = TBaseCommon.GetHomeFolder();
      // The home folder and the local page are joined with no separator added, so any separator
      // must already be part of one of them.
      FCommunityViewModel.Value.CurrentURL = lHomeDIR + FCommunityViewModel.Value.LocalURL;
    }

    void GoToInputtedURL(object aURL)
    {
      // Convert.ToString turns a null parameter into an empty string.
      FCommunityViewModel.Value.CurrentURL = Convert.ToString(aURL);
    }

    bool CanGoToInputtedURL(object aURL)
    {
      return !string.IsNullOrWhiteSpace(Convert.ToString(aURL));
    }

    private void AddNewItem(string s)
    {
      // Skips null or empty strings and exact duplicates, using default case-sensitive string
      // equality, so "a" and "A" are both kept.
      if (!String.IsNullOrEmpty(s) &&
         !FCommunityViewModel.Value.HistoryURLList.Contains(s))
        FCommunityViewModel.Value.HistoryURLList.Add(s);
    }

    /// <summary>
    /// Load Historys link from XML.
    /// </summary>
    private void LoadLinksHistoryXML()
    {
      if (FCommunityViewModel.Value.HistoryURLList == null)
        FCommunityViewModel.Value.HistoryURLList = new ObservableCollection<string>();

      // The registry path is preferred and the application data folder is the fallback; the file
      // name is appended directly.
      string lBundlesLocation = "";
      // Check the Filepath variable
      if (!String.IsNullOrEmpty(TBaseCommon.GetApplicationPathFromRegedit()))
        lBundlesLocation = TBaseCommon.GetApplicationPathFromRegedit();
      else
        lBundlesLocation = TBaseCommon.GetApplicationData();

      linkHistory = lBundlesLocation + LinksXML;

      if (System.IO.File.Exists(linkHistory))
      {
        XmlDocument Doc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while the file loads.
        Doc.XmlResolver = null;
        try
        {
          Doc.Load(linkHistory);
        }
        catch
        {
          // A load failure is only logged, and the method goes on to the root check.
          TBaseLogMessage.SendError(LogCategory.FBrowser, "Unable write to load link history " + linkHistory);
        }

        // Checking the XML Root element name.
        if ((Doc.DocumentElement != null) && (Doc.DocumentElement.Name == "Items"))
          LoadLinks(Doc.DocumentElement.ChildNodes[0].ChildNodes);
      }
    }

    private void LoadLinks(XmlNodeList list)
    {
      // Children not named Link are skipped, and each text passes through AddNewItem, so
      // duplicates in the file are dropped.
      for (int i = 0; i < list.Count; i++)
        if (list.Item(i).Name == "Link")
          AddNewItem(list[i].InnerText);
    }
  }
}

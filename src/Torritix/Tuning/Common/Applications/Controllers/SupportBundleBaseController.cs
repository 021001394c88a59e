/*
 * Runs the support bundle window. It wires commands into the view model, gathers system
 * information, and zips the log directory, then either sends the zip by MAPI mail or saves it to a
 * chosen file. The constructor hands ShowSupportBundle and IsSupportBundleVisible to the logging
 * class as delegates; derived classes supply the show, hide and visibility logic. Initialize must
 * run before a send or save, because LoadInfo fills the system information written into the
 * bundle. Both the send and save paths go through SendAndSaveInfo, whose error message the caller
 * shows on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Foundation;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Torritix.Tuning.Common.Applications.ViewModels;
using System.IO;
using Torritix.Tuning.Common.Business.DebugLog;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.Common.Applications.Interfaces;

namespace Torritix.Tuning.Common.Applications.Controllers
{
  public abstract class SupportBundleBaseController : Controller
  {
    protected readonly CompositionContainer FContainer;
    protected Lazy<SupportBundleBaseViewModel> FSupportBundleViewModel;
    /// <summary>
    /// Command and Event Declarations
    /// </summary>
    private readonly DelegateCommand FSendToSupportCommand;
    private readonly DelegateCommand FSaveAndCloseCommand;
    private readonly DelegateCommand FCloseCommand;
    private readonly DelegateCommand FHelpImproveHyperlinkCommand;

    protected abstract void HelpImproveProc();
    protected abstract void ShowSupportBundle();
    protected abstract void HideSupportBundle();
    protected abstract bool IsSupportBundleVisible();
    protected abstract bool IsCollectUserExperience();

    public SupportBundleBaseController(CompositionContainer aContainer)
    {
      FContainer = aContainer;
      FSupportBundleViewModel = FContainer.GetExport<SupportBundleBaseViewModel>();
      FSendToSupportCommand = new DelegateCommand(SendToSupport);
      FSaveAndCloseCommand = new DelegateCommand(SaveAndClose);
      FCloseCommand = new DelegateCommand(Close);
      FHelpImproveHyperlinkCommand = new DelegateCommand(HelpImproveProc);
      DefineSupportBundleParameter();
    }

    private void DefineSupportBundleParameter()
    {
      // Only method references are stored here, so the derived overrides are not run until the
      // logging code invokes them.
      TBaseLogMessage.EnterMethod(LogCategory.FProcess, "DefineSupportBundleParam");
      try
      {
        // copy the functions
        TBaseLogMessage.OnOpenSupport = ShowSupportBundle;
        TBaseLogMessage.IsSupportBundleON = IsSupportBundleVisible;
        // Registers the log writer as a support-info handler under the file name TLogMessage.txt.
        TSupport.AddSupportInfoHandler(TBaseLogMessage.WriteSupportInfo, "TLogMessage.txt");
      }
      catch (Exception ex)
      {
        // A failure here is logged and swallowed, so the controller is still built, just without
        // these hooks.
        TBaseLogMessage.SendException(LogCategory.FProcess, ex);
      }
      finally
      {
        TBaseLogMessage.ExitMethod(LogCategory.FProcess, "DefineSupportBundleParam");
      }
    }

    /// <summary>
    /// Returns true only when the ID dialog closed with a true result; otherwise aID stays null. A
    /// null close result counts as false.
    /// </summary>
    private bool ShowDialogSupportBundleCaseIDWindow(out string aID)
    {
      bool lResult = false;
      aID = null;
      Lazy<SupportBundleCaseIDViewModel> lSupportBundleCaseIdViewModel = FContainer.GetExport<SupportBundleCaseIDViewModel>();
      Lazy<IDialogService> lDialogService = FContainer.GetExport<IDialogService>();
      Lazy<IShellService> lShellService = FContainer.GetExport<IShellService>();
      try
      {
        IDialogService lDialogEditor = lDialogService.Value;
        lDialogEditor.ShowDialog(lShellService.Value.ShellView as IView, lSupportBundleCaseIdViewModel.Value);
        if (lSupportBundleCaseIdViewModel.Value.OpenCloseDataModel.WindowCloseResult.GetValueOrDefault() == true)
        {
          lResult = true;
          // The check box picks the field: the case ID when checked, otherwise the service request
          // ID. Each is trimmed and put into its own format string.
          if (lSupportBundleCaseIdViewModel.Value.CaseIDChecked == true)
          {
            aID = String.Format(rcString.SuppBundleCaseID_CASE, lSupportBundleCaseIdViewModel.Value.StringCaseID.Trim());
          }
          else
          {
            aID = String.Format(rcString.SuppBundleCaseID_SR, lSupportBundleCaseIdViewModel.Value.StringServiceRequestID.Trim());
          }
        }
      }
      finally
      {
        // All three exports are released even if the dialog throws.
        FContainer.ReleaseExport<IShellService>(lShellService);
        FContainer.ReleaseExport<IDialogService>(lDialogService);
        FContainer.ReleaseExport<SupportBundleCaseIDViewModel>(lSupportBundleCaseIdViewModel);
      }
      return lResult;
    }

    private void SendToSupport()
    {
      string lErrMsg = "";

      try
      {
        TBaseLogMessage.EnterMethod(LogCategory.FProcess, rcString.StartBtnSend_Click);
        // Fields are checked before the ID dialog, so no ID is asked for while required fields are
        // blank. This also ensures that the values FormatMailBody trims are not null.
        if (ValidateInput())
        {
          string lID = String.Empty;
          if (ShowDialogSupportBundleCaseIDWindow(out lID))
          {
            // This is a send without a save, so the save file name is empty.
            if (!SendAndSaveInfo(true, false, "", lID, out lErrMsg))
            {     
              IMessageService lMessageService = FContainer.GetExport<IMessageService>().Value;
              lMessageService.ShowError(lErrMsg);
            } // end if                                                
          } // end if
        } // end if
      }
      finally
      {
        TBaseLogMessage.ExitMethod(LogCategory.FProcess, rcString.EndBtnSend_Click);
      }
    }

    private void SaveAndClose()
    {
      TBaseLogMessage.SendLog(LogCategory.FProcess, rcString.SaveAndClose);
      IFileDialogService lFileDialogService = FContainer.GetExport<IFileDialogService>().Value;
      FileType lFileType = new FileType("Zip Files" , ".zip");
      // Saving does not call ValidateInput, so a bundle can be saved with blank contact fields.
      FileDialogResult lSaveResult = lFileDialogService.ShowSaveFileDialog(lFileType);
      if (lSaveResult.IsValid)
      {
        string lSaveFileName = lSaveResult.FileName;        
        string lErrMsg;
        // On failure the error is shown and the window stays open; it is hidden only after a
        // successful save.
        if (!SendAndSaveInfo(false, true, lSaveFileName, null, out lErrMsg))
        {          
          IMessageService lMessageService = FContainer.GetExport<IMessageService>().Value;
          lMessageService.ShowError(lErrMsg);
          return;
        } // end if                
        HideSupportBundle();
      }      
    }

    private void Close()
    {
      HideSupportBundle();
    }

    private bool SendAndSaveInfo(bool aSend, bool aSave, string aSaveFileName, string aSendCaseID, out string aErrMsg)
    {
      string lSupportDir = string.Empty;
      string lSupportZipFile = string.Empty;
      try
      {
        TBaseLogMessage.EnterMethod(LogCategory.FProcess, rcString.StartSendAndSaveInfo);
        lSupportDir = TBaseCommon.GetLogDirectory();
        if (Directory.Exists(lSupportDir) == false)
        {
          Directory.CreateDirectory(lSupportDir);
        }
        Random r = new Random();
        // The temporary zip name is built from the log directory path plus a random number, passed
        // through the ZipFileName format.
        lSupportZipFile = String.Format(rcString.ZipFileName, lSupportDir + r.Next());
        // The system information file and the handlers' output must be written into the directory
        // before it is zipped.
        if (!CreateSupportTxt(lSupportDir + rcString.SupportInfoFileName, out aErrMsg))
          return false;

        TSupport.RunSupportInfoHandlers(lSupportDir);
        if (!TSupport.ZipFolderToFile(lSupportDir, lSupportZipFile, ref aErrMsg))
          return false;

        if (aSend)
        {
          if (!TSupport.SendEmailMapi(aSendCaseID, FormatMailBody(), lSupportZipFile, ref aErrMsg))
          return false;
        }

        if (aSave)
        {
          // When no file exists, an empty one is created first, and Copy then overwrites it with
          // the zip.
          if (!File.Exists(aSaveFileName))
          {
            using (FileStream clear = File.Create(aSaveFileName))
            {
              clear.Close();
            }
          }
          File.Copy(lSupportZipFile, aSaveFileName, true);
        }
        // An early return leaves aErrMsg as the failing step set it; only here and in the catch
        // block is it set directly.
        aErrMsg = "";
        return true;
      }
      catch (Exception ex)
      {
        TBaseLogMessage.SendException(LogCategory.FProcess, ex);
        aErrMsg = ex.Message;
        return false;
      }
      finally
      {
        TBaseLogMessage.ExitMethod(LogCategory.FProcess, rcString.EndSendAndSaveInfo);
        // The temporary zip is deleted on every exit, whether the send or save succeeded or
        // failed.
        if (File.Exists(lSupportZipFile))
        {
          File.Delete(lSupportZipFile);
        }
      }
    }

    private bool CreateSupportTxt(string aFileName, out string aErrMsg)
    {
      try
      {
        TBaseLogMessage.SendLog(LogCategory.FProcess, rcString.CreateSupportTxt);
        // StreamWriter creates or overwrites the file, so each bundle holds only the current
        // system information.
        using (TextWriter file = new StreamWriter(aFileName))
        {
          file.WriteLine(FSupportBundleViewModel.Value.StringSystemInformation);
          file.Close();
        }
        aErrMsg = "";
        return true;
      }
      catch (Exception ex)
      {
        TBaseLogMessage.SendException(LogCategory.FProcess, ex);
        aErrMsg = ex.Message;
        return false;
      }
    }

    private string FormatMailBody()
    {
      TBaseLogMessage.SendLog(LogCategory.FProcess, rcString.FormatMailBodyStarts);
      StringBuilder lmailBody = new StringBuilder();
      // Each line comes from the MessageToDisp format with a label and the trimmed field value.
      // Contact details come first, then problem details after two blank lines.
      lmailBody.Append(rcString.ContactDetails).Append(Environment.NewLine);
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelCompany, FSupportBundleViewModel.Value.StringCompany.Trim()));
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelContact, FSupportBundleViewModel.Value.StringContact.Trim()));
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelPhone, FSupportBundleViewModel.Value.StringPhone.Trim()));
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelEmail, FSupportBundleViewModel.Value.StringEmail.Trim()));
      lmailBody.Append(Environment.NewLine);
      lmailBody.Append(Environment.NewLine);
      lmailBody.Append(rcString.ProblemDetails).Append(Environment.NewLine);
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelDesc, FSupportBundleViewModel.Value.StringDescription.Trim()));
      lmailBody.Append(String.Format(rcString.MessageToDisp, rcString.LabelCase, FSupportBundleViewModel.Value.StringProblemDetails.Trim()));
      return lmailBody.ToString();
    }

    private bool ValidateInput()
    {
      TBaseLogMessage.SendLog(LogCategory.FProcess, rcString.ValidateInput);
      StringBuilder lMessageBuilder = new StringBuilder();
      // Each blank or whitespace-only field adds one line naming it; the warning is shown only
      // when at least one line was added.
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringCompany))
      {
        lMessageBuilder.AppendLine(rcString.Company);
      }
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringContact))
      {
        lMessageBuilder.AppendLine(rcString.Contact);
      }
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringPhone))
      {
        lMessageBuilder.AppendLine(rcString.Phone);
      }
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringEmail))
      {
        lMessageBuilder.AppendLine(rcString.Email);
      }
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringDescription))
      {
        lMessageBuilder.AppendLine(rcString.ProblemDescription);
      }
      if (String.IsNullOrWhiteSpace(FSupportBundleViewModel.Value.StringProblemDetails))
      {
        lMessageBuilder.AppendLine(rcString.ProblemDetails);
      }
      if (lMessageBuilder.Length > 0)
      {
        StringBuilder lMessage = new StringBuilder();
        lMessage.AppendLine(rcString.InformationIsMissingInTheSupportBundle);
        lMessage.AppendLine(rcString.EnterTheFollowingBeforeSendingToSupportOrSaving);
        lMessage.AppendLine("");
        lMessage.AppendLine(lMessageBuilder.ToString());
        IMessageService lMessageService = FContainer.GetExport<IMessageService>().Value;
        lMessageService.ShowWarning(lMessage.ToString());
        return false;
      }
      return true;
    }

    private void LoadInfo()
    {
      StringBuilder lSystemInformation = new StringBuilder();
      // Builds three sections, for application, system and environment variables, each framed by
      // star lines.
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(rcString.ApplicationInformation);
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(TSupport.GetWorkingDirAssemblyInfo());
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(rcString.SystemInformation);
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(TSupport.GetMachineInfo());
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(rcString.EnvironmentVariables);
      lSystemInformation.AppendLine(rcString.StarLine);
      lSystemInformation.AppendLine(TSupport.GetEnvirVarsInfo());
      FSupportBundleViewModel.Value.StringSystemInformation = lSystemInformation.ToString();
      FSupportBundleViewModel.Value.StringInstruction = String.Format(rcString.InstructionText, TSupport.SupportEmail);
    }

    private void LoadTraceLogFiles()
    {
      string lLogDirectory = TBaseCommon.GetLogDirectory();
      StringBuilder lTraceLogFiles = new StringBuilder();
      // The list starts with the system information file, then each support-info handler file,
      // both under the log directory. Last come the names from GetLogFileNames as given.
      lTraceLogFiles.AppendLine(lLogDirectory + rcString.SupportInfoFileName);     

      // add support bundle log file.
      foreach (string lFileName in TSupport.GetSupportInfoFileNames())
        lTraceLogFiles.AppendLine(lLogDirectory + lFileName);

      List<string> lFileNameList = TBaseLogMessage.GetLogFileNames();
      if ((lFileNameList != null) && Foundation.Utils.CollectionUtils.HasElement(lFileNameList))
      {
        foreach (string lname in lFileNameList)
        {
          lTraceLogFiles.AppendLine(lname);
        }
      }
      else
      {
        // This is raised from Run after ShowSupportBundle, so the window is already open when the
        // exception leaves Run.
        throw new InvalidDataException("Log File list cannot empty.");  
      }
      FSupportBundleViewModel.Value.StringTraceLogFiles = lTraceLogFiles.ToString();
    }
        
    public virtual void Initialize()
    {
      FSupportBundleViewModel.Value.CloseCommand = FCloseCommand;
      FSupportBundleViewModel.Value.SaveAndCloseCommand = FSaveAndCloseCommand;
      FSupportBundleViewModel.Value.SendToSupportCommand = FSendToSupportCommand;
      FSupportBundleViewModel.Value.HelpImproveHyperlink = TSupport.HelpImprove;
      FSupportBundleViewModel.Value.HelpImproveHyperlinkCommand = this.FHelpImproveHyperlinkCommand;
      // The help-improve link starts hidden, and its command calls the derived HelpImproveProc.
      FSupportBundleViewModel.Value.HelpImproveHyperlinkVisible = false;
      LoadInfo();
    }

    public virtual void Run()
    {      
      // The window is shown before the trace file list is built.
      ShowSupportBundle();
      LoadTraceLogFiles();      
    }
  }
}

/*
 * Runs a license dialog that checks a user name and key, then either verifies an entered signature
 * locally or activates online on a background task. OkButton_Click validates the input and the
 * intNullMeOld result, then takes the signature path or calls DoActivateFullVersion. That method
 * disables the inputs and starts ActivateFullVersion on a Task, which downloads and parses a
 * server reply and returns through LicenseKeyTextBox.Invoke to Activation_UIHandler. The caller
 * sets isActivate before showing the form and reads res afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using System.Linq;

namespace RalroVo
{
public partial class RegForm : Form
{
  /// <summary>
  /// Supplies RgnRec, the registration record read and written here, plus AppDataFolder and the
  /// isPo flag.
  /// </summary>
  ApplicationObject AppObject;
 
  /// <summary>
  /// Becomes true once a key is accepted; the caller reads it after the dialog closes.
  /// </summary>
  public bool res;
  /// <summary>
  /// Key that passed intNullMeOld in OkButton_Click; it is stored as SN when activation succeeds.
  /// </summary>
  public string tempLkeyStr;

  /// <summary>
  /// When true, RegForm_Shown hides the name row and the dialog asks only for a key.
  /// </summary>
  public bool isActivate;

  /// <summary>
  /// Counts failed downloads; the third failure reveals the Manual button.
  /// </summary>
  public int ErrorCount;
  public RegForm(ApplicationObject ao)
  {
    InitializeComponent();
    AppObject = ao;

    res = false;

    isActivate = false;

    ErrorCount = 0;
  }



  /// <summary>
  /// This runs before the focused control sees the key, so Return triggers registration even inside
  /// the multiline signature box.
  /// </summary>
  protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
  {
    if (keyData == Keys.Escape)
    {
      Close();
      return true;
    }

    if (keyData == Keys.Return)
    {
      OkButton_Click(OkButton, null);
      return true;
    }

    // Ctrl+Alt+R reveals the signature fields.
    if (keyData == (Keys.Alt | Keys.Control | Keys.R))
    {
      ShowSignatureTextBox();
      return true;
    }


    return base.ProcessCmdKey(ref msg, keyData);
  }



  /// <summary>
  /// The Visible check keeps repeated calls from growing the form by 88 pixels more than once.
  /// </summary>
  void ShowSignatureTextBox()
  {
    if (!SNSignatureTextBox.Visible)
    {
      this.Height = this.Height + 88;
      SNSignatureTextBox.Visible = true;
      SNSignatureLabel.Visible = true;

    }
  }

  /// <summary>
  /// Calls are dropped unless the fullversion symbol is defined. It runs on a worker thread, so
  /// control changes go through Invoke.
  /// </summary>
  [Conditional("fullversion")]
  void ActivateFullVersion(string lkey)
  {
    bool fail = false;
    int stat = 0;
    string message = "";
    string custom1 = "";
    string dt = "";
    try
    {
      // If the fingerprint cannot be read, dt stays empty and the request is still sent.
      dt = FingerPrint.Value();
    }
    catch (Exception)
    {
    }

    string format = 
      string.Format("{0}?lkey={1}&dt={2}",
        AppObject.RgnRec.DecryptStr(AppObject.RgnRec.vfAddr),lkey, dt);
    
    // Adds ispo=1 to the query when AppObject.isPo is set.
    if (AppObject.isPo)
    {
      format += string.Format("&ispo=1");
    }

    // The reply is written to reg.txt in AppDataFolder, and the finally block deletes it once
    // read.
    using(var wc = new WebClient())
    {
      string fn = System.IO.Path.Combine(AppObject.AppDataFolder, "reg.txt");
      try
      {
        wc.DownloadFile(format, fn);

      }
      catch (WebException ex)
      {
        MessageBox.Show(ex.Message + ". Please check your internet connection.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        // A network failure is passed to Activation_UIHandler as an error, which counts it toward
        // the Manual button.
        LicenseKeyTextBox.Invoke(new Action(() =>
        {
          Activation_UIHandler(true, 0);
        }));

        return;
      }


      if (File.Exists(fn))
      {
        try
        {
          string text = File.ReadAllText(fn);

          // The reply is split on semicolons into stat;message[;custom1]. For example, "1;OK;abc"
          // gives stat 1, message "OK" and custom1 "abc", while "7" has one field and sets fail.
          string[] tt = text.Split(new char[] { ';' });

          if (tt.Count() < 2) fail = true;

          try
          {
            stat = Convert.ToInt32(tt[0]);
            message = tt[1];
            if (tt.Count() > 2)
            {
              custom1 = tt[2];
            }
          }
          catch (Exception)
          {
            fail = true;
          }
        }
        finally
        {
          File.Delete(fn);
        }
      }
    }


    if (fail)
    {
      MessageBox.Show("Invalid response from server. Please try again later.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

      return;
    }// if 

    // Status 0 is a rejection, and the message is matched against two decrypted markers to choose
    // what happens.
    if( stat == 0 )
    {
      if (message.Contains( AppObject.RgnRec.DecryptStr(AppObject.RgnRec.chAddr) ) )
      {
          // For the first marker, the decrypted address is opened and the message shown three
          // times. Then the stored SN is cleared, saved to FnTr, and the application exits.
          for (int i = 0; i < 3; i++)
          {
            Process.Start(string.Format("{0}?source=app",AppObject.RgnRec.DecryptStr(AppObject.RgnRec.cAddr)));
            MessageBox.Show(message, "Fatal Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
          }
          AppObject.RgnRec.SN = "";
          AppObject.RgnRec.SaveToFile(AppObject.RgnRec.FnTr);
          Application.Exit();
        
      }
      else if(message.Contains(AppObject.RgnRec.DecryptStr(AppObject.RgnRec.rfAddr)))
      {
        // For the second marker, the stored SN is cleared and saved, and the dialog closes.
        MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        AppObject.RgnRec.SN = "";
        AppObject.RgnRec.SaveToFile(AppObject.RgnRec.FnTr);
        Close();

      }
      else
      {
        MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }// if 
    else if(stat == 1)
    {
      // Status 1 stores the server's signature before tempLkeyStr is checked again against
      // trueRes.
      AppObject.RgnRec.SNSignature = custom1;
      if (AppObject.RgnRec.intNullMeOld(tempLkeyStr) == AppObject.RgnRec.trueRes)
      {
        res = true;
        MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);

        AppObject.RgnRec.SN = tempLkeyStr;
            
      }
      else
      {
        MessageBox.Show("Invalid license key signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

    }// else if
    else
    {
      MessageBox.Show("Invalid response from server. Please try again later.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }// else

    // With stat 1, Activation_UIHandler saves the name and key and closes the form.
    LicenseKeyTextBox.Invoke(new Action(() =>
    {
      Activation_UIHandler(false, stat);
    }));
  }

  /// <summary>
  /// Runs on the UI thread and re-enables the controls that DoActivateFullVersion disabled.
  /// </summary>
  public void Activation_UIHandler(bool isError, int stat)
  {
    ProgressImage.Visible = false;
    OkButton.Enabled = true;
    CancelButton.Enabled = true;
    LicenseKeyTextBox.Enabled = true;
    UserNameTextBox.Enabled = true;

    if (isError)
    {
      ErrorCount++;
      // From the third error on, the Manual button appears and a message built from two decrypted
      // strings is shown.
      if (ErrorCount > 2)
      {
        ManualButton.Visible = true;
        MessageBox.Show(AppObject.RgnRec.DecryptStrList(new string[] { AppObject.RgnRec.manAddr1,AppObject.RgnRec.manAddr2 }), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      return;
    }

    if (stat == 1)
    {
      // In activate mode the name box is hidden, but RegForm_Shown filled it with the stored name,
      // so that name is kept.
      AppObject.RgnRec.UserName = UserNameTextBox.Text;
      AppObject.RgnRec.SN = tempLkeyStr;
      res = true;
      Close();
    }
  }

  /// <summary>
  /// Disabling the inputs stops a second click from starting another request while the task runs.
  /// </summary>
  public void DoActivateFullVersion(string lkey)
  {

    ProgressImage.Visible = true;
    OkButton.Enabled = false;
    CancelButton.Enabled = false;
    LicenseKeyTextBox.Enabled = false;
    UserNameTextBox.Enabled = false;

    Task task = new Task(() => ActivateFullVersion(lkey));
    task.Start();
  }

  private void OkButton_Click(object sender, EventArgs e)
  {

    
    // Activate mode needs only the key, signature mode needs the key, name and signature, and
    // otherwise the key and name are required.
    if(isActivate)
    {
      if ( string.IsNullOrWhiteSpace( LicenseKeyTextBox.Text) )
      {
        MessageBox.Show(this,  "Please fill the license key first." );
        return;
      }
    }// if 
    else if (SNSignatureTextBox.Visible)
    {
      if (string.IsNullOrWhiteSpace(LicenseKeyTextBox.Text) || string.IsNullOrWhiteSpace(UserNameTextBox.Text) || string.IsNullOrWhiteSpace(SNSignatureTextBox.Text))
      {
        MessageBox.Show(this, "Please fill all the info first.");
        return;
      }
    }
    else
    {
      if (string.IsNullOrWhiteSpace(LicenseKeyTextBox.Text) || string.IsNullOrWhiteSpace(UserNameTextBox.Text))
      {
        MessageBox.Show(this, "Please fill all the info first.");
        return;
      }
    }


    // The key is first checked locally, and only a key that passes reaches the signature check or
    // online activation.
    if ( AppObject.RgnRec.intNullMeOld(LicenseKeyTextBox.Text) == AppObject.RgnRec.trueRes )
    {
      tempLkeyStr = LicenseKeyTextBox.Text;

      // The signature path checks the entered signature with intNullMe and no network; on failure
      // SNSignature is reset to empty.
      if (SNSignatureTextBox.Visible)
      {
        AppObject.RgnRec.SNSignature = SNSignatureTextBox.Text;
        if (AppObject.RgnRec.intNullMe(tempLkeyStr) == AppObject.RgnRec.trueRes)
        {

          MessageBox.Show(this, "Thank you for purchasing RalroVo !", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

          AppObject.RgnRec.UserName = UserNameTextBox.Text;
          AppObject.RgnRec.SN = tempLkeyStr;
          AppObject.RgnRec.SNSignature = SNSignatureTextBox.Text;
          res = true;

          Close();

        }
        else
        {
          AppObject.RgnRec.SNSignature = "";
          MessageBox.Show(this, "Invalid registration info.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return;
      }// if SNSignatureTextBox.Visible

      // The result arrives later through Activation_UIHandler.
      DoActivateFullVersion(tempLkeyStr);
    
    }
    else
    {
      MessageBox.Show(this, "Invalid registration info.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    
    

    
  }

  private void CancelButton_Click(object sender, EventArgs e)
  {
    // Setting DialogResult on a modal form closes it.
    DialogResult = DialogResult.Cancel;    
  }

  private void RegForm_Load(object sender, EventArgs e)
  {
    
  }

  /// <summary>
  /// Moves the key rows up 29 pixels into the hidden name row's space and shrinks the height to
  /// 119.
  /// </summary>
  private void RegForm_Shown(object sender, EventArgs e)
  {
    if (isActivate)
    {
      UserNameTextBox.Visible = false;
      UserNameLabel.Visible = false;

      this.Size = new Size(this.Width, 119);
      LicenseKeyTextBox.Top -= 29;
      LicenseKeyLabel.Top -= 29;
      SNSignatureTextBox.Top -= 29;
      SNSignatureLabel.Top -= 29;
      OkButton.Text = "Activate";

      // Pre-fills the fields from the stored record.
      UserNameTextBox.Text = AppObject.RgnRec.UserName;
      LicenseKeyTextBox.Text = AppObject.RgnRec.SN;
    }
  }

  private void ManualButton_Click(object sender, EventArgs e)
  {
    if (string.IsNullOrWhiteSpace(LicenseKeyTextBox.Text))
    {
      MessageBox.Show(this, "Please fill the license key first.");
      return;
    }

    // Reveals the signature fields and opens the manual address in the browser with the key
    // escaped for the query.
    if (AppObject.RgnRec.intNullMeOld(LicenseKeyTextBox.Text) == AppObject.RgnRec.trueRes)
    {
      ShowSignatureTextBox();

      string format =
        string.Format("{0}?lkey={1}&ismanual=1", 
          AppObject.RgnRec.DecryptStr( AppObject.RgnRec.vfmAddr ),Uri.EscapeDataString(LicenseKeyTextBox.Text));

      Process.Start(format);

    }// if 
  }
}
}

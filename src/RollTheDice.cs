/*
 * Shows a licence entry window that accepts a pasted licence text, splits it into two keys around
 * AppPrimaryDefs.ASSEMBLY_DESCRIPTION and validates each with AppLicenseOperations. When both keys
 * pass, it writes a converted form of key A to the licence file and both keys to registry values
 * under the current user. It then updates AppCurrentContext and AppPrimaryCurrentContext.
 * PopulateLicenseStatus reads those two contexts to colour the status label, so the label only
 * changes after the contexts are set. AppDefs holds shared static strings and settings keys.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace RollTheDice
{
    /// <summary>
    /// Interaction logic for EnterLicense.xaml
    /// </summary>
    public partial class EnterLicense : Window
    {
        /// <summary>
        /// Replaced by a new AppError before each message is shown, so it only ever holds the most
        /// recent message.
        /// </summary>
        AppError error;

        /// <summary>
        /// Sets the title to name plus " - " plus version, for example "App - 1.0", and shows the
        /// licence status from whatever the contexts already hold when the window opens.
        /// </summary>
        public EnterLicense()
        {
            InitializeComponent();
            this.Title = AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION;
            error = new AppError();
            PopulateLicenseStatus();
        }


        /// <summary>
        /// Removes every block from the document, so the next read of the text range starts from an
        /// empty document. The status label and contexts are left as they are.
        /// </summary>
        private void btnClearField_Click(object sender, RoutedEventArgs e)
        {
            richTextBox1.Document.Blocks.Clear();
        }
        
        /// <summary>
        /// Runs the whole acceptance path in order: read the text, check it, split it, validate key
        /// A and then key B, write the licence file, write both registry values, report success and
        /// set the active key. Any failed check shows a warning and returns before anything is
        /// stored.
        /// </summary>
        private void btnAcceptLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //
                // Extract the clear-text of the License Key
                //
                String richText = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd).Text;
                // An empty text stops here, so every later step can assume richText has content.
                if (richText.Equals(String.Empty))
                {
                        error = new AppError(
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT
                            );
                        error.HandleError(true,false);
                        return;
 
                }
                // The assembly description is the separator between the two keys. Without it there
                // is nothing to split, so the text is rejected as not valid.
                if (!richText.Contains(AppPrimaryDefs.ASSEMBLY_DESCRIPTION))
                {
                    error = new AppError(
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT
                            );
                    error.HandleError(true, false);
                    return;
                }

                //
                // Extract License Key A and License Key B - split the License key on the Assembly Description
                //
                int i1 = richText.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION);
                // The split uses the first occurrence of the separator. For example, with a
                // four-character description in "AAA" + description + "BBB", i1 is 3 and i2 is 7,
                // so key A is "AAA" and key B is "BBB". A later occurrence of the separator stays
                // inside key B.
                int i2 = richText.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION) + AppPrimaryDefs.ASSEMBLY_DESCRIPTION.Length;
                //
                // Extract License Key A
                //
                string licenseKeyA = richText.Substring(0, i1);
                //
                // Extract License Key B 
                //
                string licenseKeyB = richText.Substring(i2);
                //
                // Check License Key A
                //
                AppLicenseOperations lo = new AppLicenseOperations();
                // Key A goes through CheckLicense on a default-constructed AppLicenseOperations.
                if (!lo.CheckLicense(licenseKeyA))
                {
                    //
                    // Write out an error
                    //
                    error = new AppError(
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT
                            );
                    error.HandleError(true, false);
                    return;
                }
                //
                // Check License Key B
                //
                AppLicenseOperations lo2 = new AppLicenseOperations(1,1);
                // Key B uses a separate instance built with (1,1) and CheckLicenseSP. If it
                // passes, "B/" is appended. That suffixed form is what reaches the registry and
                // PrimaryA.
                if (!lo2.CheckLicenseSP(licenseKeyB))
                {
                    //
                    // Write out an error
                    //
                    error = new AppError(
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                            AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT
                            );
                    error.HandleError(true, false);
                    return;
                }
                else
                {
                    //
                    // License Key B = valid, append "B/" to the end of the B license key.
                    //
                    licenseKeyB = licenseKeyB + "B" + "/";
                }
                
                //
                // The license is valid - store the license information in the license file folder.
                //
                string primarySettingsFolder = AppPrimaryCurrentContext.GetInstance().LicenseFileFolder;
                // The licence file lives in the folder held by AppPrimaryCurrentContext, under the
                // fixed name AppPrimaryDefs.LICENSE_FILE.
                string aSettingsFolder = primarySettingsFolder;
                string path = Path.Combine(aSettingsFolder, AppPrimaryDefs.LICENSE_FILE);
                //
                // Convert License Key A for the license file with a new AppLicenseOperations.
                //
                string encryptedLicenseKeyA = licenseKeyA;
                // richText cannot be empty here because of the earlier return, so it is always
                // replaced by the CheckLicenseExtendedW form of key A. The file therefore receives
                // that converted key, not the pasted text.
                if (!richText.Equals(string.Empty))
                {
                    lo = new AppLicenseOperations();
                    richText = lo.CheckLicenseExtendedW(licenseKeyA);
                }
                // A StreamWriter built from a path alone overwrites any existing file at that
                // path.
                TextWriter tw = new StreamWriter(path);
                tw.Write(richText);
                tw.Close();
                //
                // Create a registry entry under 'HKCU\Software\IxvevelsApps\Roll the Dice\StartEntry'.
                //
                RegistryKey rkey1 = null, rkey2 = null;
                // The finally below closes both keys even when an early return inside this block
                // leaves the method.
                try
                {
                    //
                    // Extended conversion of License Key A for storage in the registry.
                    //
                    AppLicenseOperations lo1 = new AppLicenseOperations();
                    // This conversion starts from the raw key A held in encryptedLicenseKeyA, not
                    // from the CheckLicenseExtendedW result written to the file. The registry
                    // value and the file therefore hold different forms of key A.
                    encryptedLicenseKeyA = lo1.CheckLicenseExtendedW1(encryptedLicenseKeyA);
                    //
                    // Start-Up Entry
                    //
                    rkey1 = Registry.CurrentUser.OpenSubKey("Software\\AntoniasApps\\Roll the Dice\\StartEntry", true);
                    if (rkey1 == null)
                    {
                        rkey1 = Registry.CurrentUser.CreateSubKey("Software\\AntoniasApps\\Roll the Dice\\StartEntry");
                        if (rkey1 == null)
                        {
                            error = new AppError(
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT
                                );
                            error.HandleError(true, false);
                            return;
                        }
                    }
                    if (rkey1 != null)
                    {
                        //
                        // Write License Key A
                        //
                        rkey1.SetValue(String.Empty, ((new Random()).Next(1, 9)).ToString() + encryptedLicenseKeyA.ToString());
                        rkey1.Flush();
                    }
                    //
                    // InfoMadeBy 
                    //
                    rkey2 = Registry.CurrentUser.OpenSubKey("Software\\AntoniasApps\\Roll the Dice\\InfoMadeBy", true);
                    if (rkey2 == null)
                    {
                        rkey2 = Registry.CurrentUser.CreateSubKey("Software\\AntoniasApps\\Roll the Dice\\InfoMadeBy");
                        if (rkey2 == null)
                        {
                            error = new AppError(
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT
                                );
                            error.HandleError(true, false);
                            return;
                        }
                    }
                    if (rkey2 != null)
                    {
                        //
                        // Write License Key B
                        //
                        rkey2.SetValue(String.Empty, ((new Random()).Next(1, 9)).ToString() + licenseKeyB.ToString());
                        rkey2.Flush();
                        //
                        // Also store License Key B in the primary context.
                        //
                        AppPrimaryCurrentContext.GetInstance().PrimaryA = licenseKeyB;
                    }
                }      
                catch (Exception exc)
                {
                    // A registry failure shows the stack trace and message and returns. The
                    // licence file has already been written by then, but ActiveLicenseKey is not
                    // set and the label is not refreshed.
                    error = new AppError(
                            AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY,
                            AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS,
                            exc.StackTrace + " " + exc.Message,
                            AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT
                            );
                    error.HandleError(true, false);
                    return;
                }
                finally
                {
                    // Either key may still be null if an exception came before it was opened,
                    // hence the separate checks.
                    if (rkey1 != null)
                    {
                        rkey1.Close();
                    }
                    if (rkey2 != null)
                    {
                        rkey2.Close();
                    }
                }
                // The success message is shown before ActiveLicenseKey is assigned.
                // PopulateLicenseStatus runs after the assignment, so the label reflects the new
                // key.
                error = new AppError(
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY,
                        AppPrimaryDefs.ERROR_TYPE_INFO,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT
                        );
                error.HandleError(true, false);
                //
                // Set the Active License Key for AppCurrentContext 
                //
                AppCurrentContext.GetInstance().ActiveLicenseKey = encryptedLicenseKeyA;
                PopulateLicenseStatus();
            }
            catch (Exception exc)
            {
                // Catches anything outside the registry block, including errors from splitting,
                // validation or writing the licence file, and reports it as a failure to check the
                // licence.
                error = new AppError(
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS,
                        exc.StackTrace + " " + exc.Message,
                        AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT
                        );
                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// The label reads licensed only when both ActiveLicenseKey and PrimaryA are non-null and
        /// non-empty. If either is missing it reads not licensed, in red, with the application name
        /// upper-cased.
        /// </summary>
        private void PopulateLicenseStatus()
        {
            if (AppCurrentContext.GetInstance().ActiveLicenseKey != null &&
                !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals("") &&
                AppPrimaryCurrentContext.GetInstance().PrimaryA != null &&
                !AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(""))
            {
                lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_NAME.ToUpper() + " IS LICENSED";
                lblLicenseValidInfo.Foreground = System.Windows.Media.Brushes.Green;
            }
            else
            {
                lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_NAME.ToUpper() + " IS NOT LICENSED";
                lblLicenseValidInfo.Foreground = System.Windows.Media.Brushes.Red;
            }
        }

        /// <summary>
        /// Hands AppPrimaryDefs.PURCHASE_PAGE to Process.Start and does not check the result.
        /// </summary>
        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(AppPrimaryDefs.PURCHASE_PAGE);
        }
    }

    /// <summary>
    /// Holds public static, non-readonly values, so any code can reassign them at run time.
    /// </summary>
    public class AppDefs
    {
        public AppDefs() { }

        //
        // AppDefs
        //
        public static string FOLDER_ADD_ONS = "\\ANTONIASAPPS\\Application";
        /// <summary>
        /// Environment.NewLine, which is "\r\n" on Windows.
        /// </summary>
        public static string NEWLINE = System.Environment.NewLine;
        public static string FILES_APPLICATION_SETTINGS_FILE = "applicationSettings.file";
        /// <summary>
        /// A single character, '=', kept apart from the settings file name.
        /// </summary>
        public static char FILES_APPLICATION_SETTINGS_FILE_SEPARATOR = '=';
        /// <summary>
        /// These two start as placeholder text and stay that way unless assigned before use.
        /// </summary>
        public static string APPLICATION_NAME = "To be Initialized At Program Start up";
        public static string APPLICATION_VERSION = "To be Initialized At Program Start up";
        public static string APPLICATION_POWERED_BY = "Powered by Ixvevel's Apps";
        //
        // Application Settings Keys
        //
        public static string APPLICATION_SETTINGS_DICE_COUNT = "DICE_COUNT";
        public static string APPLICATION_SETTINGS_DICE_COLOR_A = "DICE_COLOR_A";
        public static string APPLICATION_SETTINGS_DICE_COLOR_R = "DICE_COLOR_R";
        public static string APPLICATION_SETTINGS_DICE_COLOR_G = "DICE_COLOR_G";
        public static string APPLICATION_SETTINGS_DICE_COLOR_B = "DICE_COLOR_B";
        public static string APPLICATION_SETTINGS_DICE_FACE = "DICE_FACE";
        public static string APPLICATION_SETTINGS_ROLL_UP_TO = "ROLL_UP_TO";
    }
}

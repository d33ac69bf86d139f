/*
 * Holds the licence file name, the purchase page address, the two error type tags that
 * AppError.HandleError compares against, and a title, a details line and a text for each licence
 * message. The fields are static and not readonly, so any code can reassign them.
 */
using System;
using System.Reflection;

namespace RollTheDice
{
    /// <summary>
    /// The licence window's names and messages. APPLICATION_NAME and APPLICATION_VERSION are the
    /// ones AppDefs holds, set at program start up.
    /// </summary>
    public class AppPrimaryDefs : AppDefs
    {
        //
        // AppPrimaryDefs
        //
        public static string ASSEMBLY_DESCRIPTION = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute))).Description;
        public static string LICENSE_FILE = "license.file";
        public static string PURCHASE_PAGE = "https://www.example.com/roll-the-dice/purchase";
        //
        // Error Types
        //
        public static string ERROR_TYPE_WARNING = "WARNING";
        /// <summary>
        /// HandleError picks the icon by string equality against WARNING and INFO. Any other type,
        /// including the null that AppError's four-argument constructor passes, gets the error
        /// icon.
        /// </summary>
        public static string ERROR_TYPE_INFO = "INFO";
        //
        // Errors
        //
        public static string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID = "License Not Valid";
        /// <summary>
        /// Each message is a title, details and text triple. HandleError shows the text, a blank
        /// line, then the details, under the title, so this one reads "The license key is not
        /// valid." above the request to paste the key again.
        /// </summary>
        public static string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS = "Paste the complete license key you received and press Accept License again.";
        public static string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT = "The license key is not valid.";
        public static string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY = "License Accepted";
        public static string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS = "Thank you for registering.";
        public static string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT = "The license key is now the new license key.";
        public static string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE = "License Not Checked";
        public static string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS = "An error occurred while the license key was checked.";
        public static string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT = "The license key could not be checked.";
        public static string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY = "License Not Stored";
        public static string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS = "The registry key for the license could not be created.";
        public static string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT = "The license could not be stored.";
        /// <summary>
        /// Shares its title and text with the create-key message above, so the user sees the two
        /// differ only in their details line.
        /// </summary>
        public static string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY = "License Not Stored";
        public static string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS = "An error occurred while the license was written to the registry.";
        public static string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT = "The license could not be stored.";
    }
}

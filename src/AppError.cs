using System.Windows;

namespace RollTheDice
{
    /// <summary>
    /// An error or notice for the user. The code is the message box's title, the text its first
    /// line and the details follow it. An error made without a type is shown as an error.
    /// </summary>
    public class AppError
    {
        private string code, type, details, technicalDetails, text;

        public AppError() { }

        public AppError(string code, string type, string details, string technicalDetails, string text)
        {
            this.code = code;
            this.type = type;
            this.details = details;
            this.technicalDetails = technicalDetails;
            this.text = text;
        }

        public AppError(string code, string details, string technicalDetails, string text)
            : this(code, null, details, technicalDetails, text)
        {
        }

        public void HandleError(bool showMessage, bool showTechnicalDetails)
        {
            if (!showMessage) { return; }
            MessageBoxImage image = MessageBoxImage.Error;
            if (type == AppPrimaryDefs.ERROR_TYPE_WARNING) { image = MessageBoxImage.Warning; }
            if (type == AppPrimaryDefs.ERROR_TYPE_INFO) { image = MessageBoxImage.Information; }
            string message = text + AppDefs.NEWLINE + AppDefs.NEWLINE + details;
            if (showTechnicalDetails) { message = message + AppDefs.NEWLINE + AppDefs.NEWLINE + technicalDetails; }
            MessageBox.Show(message, code, MessageBoxButton.OK, image);
        }
    }
}

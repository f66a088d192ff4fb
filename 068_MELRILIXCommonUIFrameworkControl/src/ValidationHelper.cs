using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using MELRILIX.CommonUIFramework.Controls.MultiSelection;

namespace MELRILIX.CommonUIFramework.Controls {
    public class ValidationHelper : DependencyObject {
        public static readonly DependencyProperty HasErrorProperty = DependencyProperty.RegisterAttached("HasError", typeof(bool), typeof(ValidationHelper), new UIPropertyMetadata());
        public static readonly DependencyProperty ValidationErrorMessageProperty = DependencyProperty.RegisterAttached("ValidationErrorMessage", typeof(string), typeof(ValidationHelper), new UIPropertyMetadata());
        /// <summary>
        /// Sets the validation.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="validationErrorMessage">The validation error message.</param>
        /// <param name="validateCallBack">The validate call back.</param>
        public static void SetValidation(DependencyObject control, string validationErrorMessage, ValidateCallBack validateCallBack) {
            // The message is stored before the callback is attached, so a callback that reads it
            // will find it. Controls of other types keep only the message.
            SetValidationErrorMessage(control, validationErrorMessage);//control error message
            if (control is GALDALINTextBox)
                (control as GALDALINTextBox).ValidateCallBack = validateCallBack;//control error message handeler
            if (control is GALDALINComboBox)
                (control as GALDALINComboBox).ValidateCallBack = validateCallBack;
            if (control is MultiSelectDropdown)
                (control as MultiSelectDropdown).ValidateCallBack = validateCallBack;
        }

        /// <summary>
        /// Sets the date validation
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="validationErrorMessage">The validation error message.</param>
        /// <param name="validationCallBack">The validation call back</param>
        public static void SetDateValidation(DependencyObject control, string validationErrorMessage, DatePickerValidateCallBack validationCallBack) {
            SetValidationErrorMessage(control, validationErrorMessage);
             // Date pickers use a separate callback type, so they need this separate setter rather
             // than SetValidation.
             if (control is GALDALINDatePicker)
                (control as GALDALINDatePicker).ValidateCallBack = validationCallBack;
        }
        /// <summary>
        /// Validates this control.
        /// </summary>
        /// <param name="container">window handler</param>
        /// <returns>returns FALSE if result set has errors</returns>
        public static bool Validate(DependencyObject container) {
            return Validate(container, true);
        }

        /// <summary>
        /// Validates this control.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="previousResult">The control container.</param>
        /// <returns>returns FALSE if result set has errors</returns>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        static bool Validate(DependencyObject container, bool previousResult) {
            // Each child is validated even after a failure, so every invalid control gets to show
            // its own error and not just the first one found.
            var valid = true;
            //if the error set is EMPTY set valid to true otherwise false
            if (container != null) {
                // This walks the logical tree, so controls that exist only in templates are not
                // visited.
                foreach (var control in LogicalTreeHelper.GetChildren(container)) {
                    {
                        if (control is GALDALINTextBox) {
                            var result = (control as GALDALINTextBox).Validate();
                            if (valid && !result)
                                valid = result;
                        }

                        if (control is GALDALINComboBox) {
                            var result = (control as GALDALINComboBox).Validate();
                            if (valid && !result)
                                valid = result;
                        }

                        if (control is GALDALINDatePicker) {
                            var result = (control as GALDALINDatePicker).Validate();
                            if (valid && !result) {
                                valid = result;
                            }
                        }

                        if (control is MultiSelectDropdown) {
                            var result = (control as MultiSelectDropdown).Validate();
                            if (valid && !result)
                                valid = result;
                        }

                        // Each child is checked recursively whether or not it is an input control,
                        // so controls nested inside panels are reached. Children that are not
                        // DependencyObjects arrive as null and return true.
                        var rsult = Validate(control as DependencyObject, valid); // recursive function call to validate all child controls 
                        if (valid && !rsult)
                            valid = rsult;
                    }
                }
            }
            // A failure passed in from the caller is kept, so valid never goes from false back to
            // true.
            if (!previousResult) // set valid to false if previousResult is false.
                valid = previousResult;
            return valid;
        }

        /// <summary>
        /// Gets the has error.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetHasError(DependencyObject obj) {
            return (bool)obj.GetValue(HasErrorProperty);
        }

        /// <summary>
        /// Sets the has error.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetHasError(DependencyObject obj, bool value) {
            obj.SetValue(HasErrorProperty, value);
        }

        /// <summary>
        /// Gets the validation error message.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static string GetValidationErrorMessage(DependencyObject obj) {
            return (string)obj.GetValue(ValidationErrorMessageProperty);
        }

        /// <summary>
        /// Sets the validation error message.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetValidationErrorMessage(DependencyObject obj, string value) {
            obj.SetValue(ValidationErrorMessageProperty, value);
        }
    }
}

using System;
using System.Windows.Forms;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// The actions pane's "Validate" tab (not in the tree; KtActionsPane adds it as its fourth tab): a button runs the
    /// tag validation of the document (BusinessLogic.ViewValidateTags, which marks each problem with a comment and
    /// stores the counts in the workpaper metadata) and the pane shows the counts it stored.
    /// </summary>
    internal class ViewValidateTags : BaseControl
    {
        private readonly Label m_Counts = new Label();

        public ViewValidateTags()
        {
            Button validate = new Button { Text = "Validate", Dock = DockStyle.Top };
            validate.Click += delegate { Validate(); };
            m_Counts.Dock = DockStyle.Fill;
            Controls.Add(m_Counts);
            Controls.Add(validate);
        }

        private new void Validate()
        {
            BusinessLogic.ViewValidateTags validation = new BusinessLogic.ViewValidateTags();
            validation.GetTagInformation();
            m_Counts.Text = CountsText(validation);
        }

        internal static string CountsText(BusinessLogic.ViewValidateTags validation)
        {
            return "Undefined tags: " + validation.UndefinedTagsCount
                + "\nInvalid tip associations: " + validation.InvalidTipAssociationsCount
                + "\nInvalid list associations: " + validation.InvalidListAssociationsCount
                + "\nOther errors: " + validation.OtherErrorsCount
                + "\nUntagged tables: " + validation.UntaggedTablesCount
                + "\nTotal errors: " + validation.TotalErrorsCount;
        }
    }
}

/*
 * Lets a form load its localized text by a numeric form id.
 */
namespace Galdalin.TrialBalance.UI.Localization
{
  internal interface ILocalizedForm
  {
    void LoadLocale(int formId);
  }
}

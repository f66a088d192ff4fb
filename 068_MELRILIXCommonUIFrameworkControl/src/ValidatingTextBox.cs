/*
 * Predicate signature that takes a string value and returns whether it is accepted.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public delegate bool ValidateCallBack(string value);
}

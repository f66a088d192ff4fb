/*
 * Handler signature carrying a SearchTextFoundEventArgs with the usual sender argument.
 */
using System.Windows;
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls
{
    public delegate void SearchTextFoundEventHandler(object sender, SearchTextFoundEventArgs e);
}

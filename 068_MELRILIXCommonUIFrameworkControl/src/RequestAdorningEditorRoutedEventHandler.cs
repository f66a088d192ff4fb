/*
 * Sender-plus-args handler signature for RequestAdorningEditorRoutedEventArgs events.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    public delegate void RequestAdorningEditorRoutedEventHandler(object sender, RequestAdorningEditorRoutedEventArgs e);
  
}

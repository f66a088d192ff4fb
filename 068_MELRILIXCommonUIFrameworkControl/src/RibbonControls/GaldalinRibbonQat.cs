using MELRILIX.CommonUIFramework.Controls.Converters;
using MELRILIX.CommonUIFramework.Controls.QuickAccessToolbar;
using MELRILIX.Infrastructure.Annotations;
using DevComponents.WpfRibbon;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls{
    /// <summary>
    /// Represents the Quick Access Toolbar (QAT). The Quick Access Toolbar (QAT) is a customizable region that 
    /// contains items that can be quickly acted upon. QAT items can be RibbonButtonS, RibbonSplitButtonS, RibbonCheckBoxS, 
    /// and RibbonToggleButtonS, but the QAT can also be populated with other controls in XAML. Each Ribbon contains one 
    /// QAT which may be rendered to the left of the RibbonTab items or below the RibbonBar.
    /// </summary>
    /// <exclude/>
    public class GaldalinRibbonQat : Qat
    {
        public EventHandler OnQATItemsChanged;

        /// <summary>
        /// The internal handler runs before external subscribers, so they see the refreshed images
        /// and key tips.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            EventHandler handler = OnQATItemsChanged;
            OnMyItemsChanged(this, e);
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Every exception is swallowed, so a failure here never breaks a change to the toolbar
        /// collection.
        /// </summary>
        private void OnMyItemsChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                var notifyCollectionChangedEventArgs = eventArgs as NotifyCollectionChangedEventArgs;
                if (notifyCollectionChangedEventArgs != null)
                {
                    if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Add)
                    {
                        if (notifyCollectionChangedEventArgs.NewItems.Count > 0)
                        {
                            // Only the first added item gets placeholder handling, so a multi-item
                            // add leaves the rest as they are.
                            var btn = notifyCollectionChangedEventArgs.NewItems[0] as ButtonDropDown;
                            if (btn != null && btn.Image == null)
                            {
                                btn.ImageSmallSource = new BitmapImage(DynamicImageURIResolver.GetImage("placeholder_16.png")).UriSource.ToString();
                                btn.PartVisibility = eButtonPartVisibility.Text;
                                if (btn != null)
                                    btn.InvalidateVisual();
                            }

                            if (btn != null) ToolTipService.SetShowOnDisabled(btn, true);
                        }
                    }
                    SetKeyTipForQATItems();
                    //All the controls added to the ribbon gets the keytip set, but they do not get unloaded when the keytip is set to null. Hence 
                    //a check in the method SetKeyTipForQATItems will check only those items that are in QAT. So every time the Qat Items Collection
                    //is changed, we set the KeyTips again.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Method to set the keytip on the qat items when it is changed or the initial items in the qat is populated
        /// </summary>
        private void SetKeyTipForQATItems()
        {
            // The last item, the customize button, is skipped. Items 1 to 9 get "1" to "9", items
            // 10 to 18 get "09" down to "01", and items 19 onward get "0A", "0B" and so on. For
            // example, item 20 gets "0B". Items past "0Z" keep their previous tip.
            int count = 0;
            int preceedCounter = 10;
            int totalcount = -1;
            for (int i = 0; i < this.Items.Count - 1; i++)
            {
                count++;
                if (count > 9)
                {
                    preceedCounter--;
                }
                if (count > 9 && preceedCounter < 1)
                {
                    totalcount = totalcount + 1;
                }
                if (count <= 9)
                {
                    Ribbon.SetKeyTip((UIElement)this.Items[i], count.ToString());
                }
                else if (preceedCounter >= 1)
                {
                    Ribbon.SetKeyTip((UIElement)this.Items[i], "0" + preceedCounter.ToString());
                }
                else if (totalcount < QATConstants.KeyTipConstant.Length)
                {
                    Ribbon.SetKeyTip((UIElement)this.Items[i], "0" + QATConstants.KeyTipConstant[totalcount].ToString());
                }
            }
        }
        /// <summary>
        /// To reposition IntelliconnectQATitem to the end if needed
        /// </summary>
        [CodeAnnotation("Implementing logic to ensure consumers of GaldalinRibbonQat can reposition IntelliConnect QAT control to the end if/when needed.",
            "02/26/2015", "Jane Developer", new uint[] {109415,109412})]
        public bool RelocateIntelliconnectQATItemToEnd()
        {
            // Only a visible research control is moved. It goes just before the customize button,
            // and the return value reports whether it moved.
            int ibbeforeindex = -1;
            IntelliConnectControl.IntelliConnectControl intelliConnect = null;
            for (int i = 0; i < this.Items.Count; i++)
            {
                intelliConnect = this.Items[i] as IntelliConnectControl.IntelliConnectControl;
                if (intelliConnect != null)
                {
                    ibbeforeindex = i;
                    break;
                }
            }
            if (ibbeforeindex >= 0 && intelliConnect!=null && intelliConnect.Visibility==Visibility.Visible)
            {
                Items.RemoveAt(ibbeforeindex);
                Items.Insert(Items.Count - 1, intelliConnect);
                return true;
            }
            return false;
        }
    }
}

// Stand-in for the maker's UI library (NovelUILib): a titled panel around one element.
using System.Windows;
using System.Windows.Controls;

namespace NovelUILib
{
    public class NovelSetScanPanel : GroupBox
    {
        public NovelSetScanPanel(string strTitle, UIElement content)
        {
            this.Header = strTitle;
            this.Content = content;
            this.Margin = new Thickness(3);
        }
    }
}

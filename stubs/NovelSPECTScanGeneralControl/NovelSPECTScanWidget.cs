// Stand-in for the workstation's scan widget (NovelSPECTScanGeneralControl): one page per parameter
// panel, the relay of each panel's changes to the others, the lock mask, and buttons that send the
// workstation's commands (lock, acquisition, protocol save and load, a registration) to its owner.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NovelDBDefine.DTO.Scan;

namespace NovelSPECTScanGeneralControl
{
    public class NovelSPECTScanWidget : DockPanel, INovelSPECTScanParamControlEventHandle
    {
        private readonly INovelSPECTScanWidgetCommandOwner m_owner;
        private readonly List<INovelSPECTScanParamControl> m_paramControls = new List<INovelSPECTScanParamControl>();
        private readonly TextBlock m_title = new TextBlock() { FontSize = 16, Margin = new Thickness(5) };
        private readonly StackPanel m_pageButtons = new StackPanel() { Orientation = Orientation.Horizontal };
        private readonly ContentControl m_page = new ContentControl();
        private readonly Border m_lockMask = new Border() { Background = new SolidColorBrush(Color.FromArgb(0x60, 0x80, 0x80, 0x80)), Visibility = Visibility.Collapsed };
        private readonly Button m_lockButton;

        public NovelSPECTScanWidget(INovelSPECTScanWidgetCommandOwner owner)
        {
            m_owner = owner;
            SetDock(m_title, Dock.Top);
            this.Children.Add(m_title);
            SetDock(m_pageButtons, Dock.Top);
            this.Children.Add(m_pageButtons);

            StackPanel commands = new StackPanel() { Orientation = Orientation.Horizontal };
            m_lockButton = AddCommandButton(commands, "锁定参数", () => m_owner.OnSPECTScanCommand(IsParamLocked ? "UnlockParam" : "LockParam", null));
            AddCommandButton(commands, "开始采集", () => m_owner.OnSPECTScanCommand("StartAcq", null));
            AddCommandButton(commands, "保存协议", () => m_owner.OnSPECTScanCommand("SaveProtocol", null));
            AddCommandButton(commands, "载入协议", () => m_owner.OnSPECTScanCommand("LoadProtocol", null));
            TextBox organ = new TextBox() { Width = 80, Margin = new Thickness(5), ToolTip = "检查部位" };
            TextBox doctor = new TextBox() { Width = 80, Margin = new Thickness(5), ToolTip = "操作医生" };
            commands.Children.Add(organ);
            commands.Children.Add(doctor);
            AddCommandButton(commands, "登记", () => m_owner.OnSPECTScanCommand("DataFlowTurnOn",
                new RegisterDTO() { CheckInfo = new CheckInfoDTO() { OrganName = organ.Text, OperateDoctorName = doctor.Text } }));
            SetDock(commands, Dock.Bottom);
            this.Children.Add(commands);

            Grid pageArea = new Grid();
            pageArea.Children.Add(new ScrollViewer() { Content = m_page, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto });
            pageArea.Children.Add(m_lockMask);
            this.Children.Add(pageArea);
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public bool IsParamLocked { get; private set; }

        private static Button AddCommandButton(Panel panel, string strText, System.Action action)
        {
            Button button = new Button() { Content = strText, Margin = new Thickness(5), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (sender, e) => action();
            panel.Children.Add(button);
            return button;
        }

        /// <summary>
        /// Adds a page for the panel and hands the panel this widget as its event handle.
        /// </summary>
        public void AddScanParamControl(INovelSPECTScanParamControl paramControl)
        {
            m_paramControls.Add(paramControl);
            paramControl.ParamControlEventHandle = this;
            RadioButton pageButton = new RadioButton() { Content = paramControl.ParamControlName, GroupName = "ScanParamPages", Margin = new Thickness(5) };
            pageButton.Checked += (sender, e) => m_page.Content = paramControl;
            m_pageButtons.Children.Add(pageButton);
            if (m_paramControls.Count == 1)
            {
                pageButton.IsChecked = true;
            }
        }

        public void OnParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            foreach (INovelSPECTScanParamControl paramControl in m_paramControls)
            {
                if (paramControl != sourceParamControl)
                {
                    paramControl.RespondParamChanged(sourceParamControl, paramName, paramData);
                }
            }
        }

        public void TurnToPositionParamPage(int nIndex)
        {
            (m_pageButtons.Children[nIndex] as RadioButton).IsChecked = true;
        }

        public void SetParamLocked(bool bLocked)
        {
            IsParamLocked = bLocked;
            m_lockMask.Visibility = bLocked ? Visibility.Visible : Visibility.Collapsed;
            m_lockButton.Content = bLocked ? "解锁参数" : "锁定参数";
        }

        public void SetLockParamMaskSize(Thickness margin, double dHeight, double dWidth)
        {
            m_lockMask.Margin = margin;
            m_lockMask.Height = dHeight;
            m_lockMask.Width = dWidth;
            m_lockMask.HorizontalAlignment = HorizontalAlignment.Left;
            m_lockMask.VerticalAlignment = VerticalAlignment.Top;
        }

        public void RevertLockParamMaskSize()
        {
            m_lockMask.Margin = new Thickness(0);
            m_lockMask.Height = double.NaN;
            m_lockMask.Width = double.NaN;
            m_lockMask.HorizontalAlignment = HorizontalAlignment.Stretch;
            m_lockMask.VerticalAlignment = VerticalAlignment.Stretch;
        }
    }
}

/*
 * Shows a reboot countdown dialog that closes itself with DialogResult.OK when the seconds counter
 * in labelTime runs out, or earlier through its two buttons. The constructor sets the UI culture
 * from OtherInfo, builds the controls, then overwrites their captions from the
 * Agent.Strings.Strings resources. The Load handler reads the shared TCEngine.m_bHideButton flag
 * to decide whether both buttons are shown, then clears the flag.
 */
using System;
 using System.Drawing;
 using System.Text;
 using System.Threading;
 using System.Windows.Forms;
 using System.Globalization;
 using System.Resources;
 using System.Reflection;

namespace Agent
{
    public class FormReboot : Form
     {
         private const int WS_EX_LAYOUTRTL = 0x400000;
         private const int WS_EX_NOINHERITLAYOUT = 0x100000;
        
         /// <summary>
         /// Starting value of the countdown; timer_Tick parses labelTime.Text as an integer on
         /// every tick, so this must stay a numeric string.
         /// </summary>
         private const string REBOOTTIME = "30";

         private System.Windows.Forms.Button buttonCancel;
         private System.Windows.Forms.Label labelInfo;
         private System.Windows.Forms.GroupBox groupBoxPrompt;
         private System.Windows.Forms.Label labelTime;
         private System.Windows.Forms.Label labelSecond;
         private System.Windows.Forms.Timer timer;
         private System.Windows.Forms.Label labelRemain;
         private System.Windows.Forms.Button buttonReboot;
         private System.ComponentModel.IContainer components = null;

         private bool m_bRightToLeft;

         private System.Resources.ResourceManager m_resManager = null;

         public FormReboot()
         {
             OtherInfo agentInfo = new OtherInfo();
             m_bRightToLeft = agentInfo.RightToLeft;
             try
             {
                 // Runs before the resource lookups below so GetString returns strings for the
                 // configured culture; if the culture name is rejected, the error is shown and the
                 // current UI culture is kept.
                 Thread.CurrentThread.CurrentUICulture = new CultureInfo(agentInfo.Culture);
             }
             catch (System.ArgumentException fail)
             {
                 System.Windows.Forms.MessageBox.Show(this, fail.Message, "Load Resources fail!");
             }
             m_resManager = new System.Resources.ResourceManager("Agent.Strings.Strings", this.GetType().Assembly);

             InitializeComponent();
             //AutoScaleMode  设为Dpi
             this.AutoScaleMode = AutoScaleMode.Dpi;
             ///初始化
             labelTime.Text = REBOOTTIME;

             // These assignments must follow InitializeComponent, because ApplyResources there
             // sets control texts that these localized captions replace.
             this.Text = m_resManager.GetString("R_strlabTitle");
             labelInfo.Text = m_resManager.GetString("R_labInfo");
             labelRemain.Text = m_resManager.GetString("R_labRemain");
             labelSecond.Text = m_resManager.GetString("R_labSecond");
             groupBoxPrompt.Text = m_resManager.GetString("R_strgroupPrompt");
             buttonReboot.Text = m_resManager.GetString("R_btnRebootNow");
             buttonCancel.Text = m_resManager.GetString("R_btnCancel");
         }

         protected override void Dispose(bool disposing)
         {
             if (disposing && (components != null))
             {
                 components.Dispose();
             }
             base.Dispose(disposing);
         }

         private void InitializeComponent()
         {
             this.components = new System.ComponentModel.Container();
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReboot));
             this.labelInfo = new System.Windows.Forms.Label();
             this.groupBoxPrompt = new System.Windows.Forms.GroupBox();
             this.labelRemain = new System.Windows.Forms.Label();
             this.labelSecond = new System.Windows.Forms.Label();
             this.labelTime = new System.Windows.Forms.Label();
             this.buttonReboot = new System.Windows.Forms.Button();
             this.timer = new System.Windows.Forms.Timer(this.components);
             this.buttonCancel = new System.Windows.Forms.Button();
             this.groupBoxPrompt.SuspendLayout();
             this.SuspendLayout();
             // 
             // labelInfo
             // 
             this.labelInfo.AccessibleDescription = null;
             this.labelInfo.AccessibleName = null;
             resources.ApplyResources(this.labelInfo, "labelInfo");
             this.labelInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
             this.labelInfo.Font = null;
             this.labelInfo.Name = "labelInfo";
             // 
             // groupBoxPrompt
             // 
             this.groupBoxPrompt.AccessibleDescription = null;
             this.groupBoxPrompt.AccessibleName = null;
             resources.ApplyResources(this.groupBoxPrompt, "groupBoxPrompt");
             this.groupBoxPrompt.BackgroundImage = null;
             this.groupBoxPrompt.Controls.Add(this.labelRemain);
             this.groupBoxPrompt.Controls.Add(this.labelSecond);
             this.groupBoxPrompt.Controls.Add(this.labelTime);
             this.groupBoxPrompt.Controls.Add(this.labelInfo);
             this.groupBoxPrompt.FlatStyle = System.Windows.Forms.FlatStyle.System;
             this.groupBoxPrompt.Font = null;
             this.groupBoxPrompt.Name = "groupBoxPrompt";
             this.groupBoxPrompt.TabStop = false;
             // 
             // labelRemain
             // 
             this.labelRemain.AccessibleDescription = null;
             this.labelRemain.AccessibleName = null;
             resources.ApplyResources(this.labelRemain, "labelRemain");
             this.labelRemain.FlatStyle = System.Windows.Forms.FlatStyle.System;
             this.labelRemain.Font = null;
             this.labelRemain.Name = "labelRemain";
             // 
             // labelSecond
             // 
             this.labelSecond.AccessibleDescription = null;
             this.labelSecond.AccessibleName = null;
             resources.ApplyResources(this.labelSecond, "labelSecond");
             this.labelSecond.FlatStyle = System.Windows.Forms.FlatStyle.System;
             this.labelSecond.Font = null;
             this.labelSecond.Name = "labelSecond";
             // 
             // labelTime
             // 
             this.labelTime.AccessibleDescription = null;
             this.labelTime.AccessibleName = null;
             resources.ApplyResources(this.labelTime, "labelTime");
             this.labelTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
             this.labelTime.Font = null;
             this.labelTime.Name = "labelTime";
             // 
             // buttonReboot
             // 
             this.buttonReboot.AccessibleDescription = null;
             this.buttonReboot.AccessibleName = null;
             resources.ApplyResources(this.buttonReboot, "buttonReboot");
             this.buttonReboot.BackgroundImage = null;
             this.buttonReboot.Font = null;
             this.buttonReboot.Name = "buttonReboot";
             this.buttonReboot.Click += new System.EventHandler(this.buttonReboot_Click);
             // 
             // timer
             // 
             this.timer.Enabled = true;
             this.timer.Interval = 1000;
             this.timer.Tick += new System.EventHandler(this.timer_Tick);
             // 
             // buttonCancel
             // 
             this.buttonCancel.AccessibleDescription = null;
             this.buttonCancel.AccessibleName = null;
             resources.ApplyResources(this.buttonCancel, "buttonCancel");
             this.buttonCancel.BackgroundImage = null;
             this.buttonCancel.Font = null;
             this.buttonCancel.Name = "buttonCancel";
             this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
             // 
             // FormReboot
             // 
             this.AccessibleDescription = null;
             this.AccessibleName = null;
             resources.ApplyResources(this, "$this");
             this.BackgroundImage = null;
             this.ControlBox = false;
             this.Controls.Add(this.buttonCancel);
             this.Controls.Add(this.groupBoxPrompt);
             this.Controls.Add(this.buttonReboot);
             this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
             this.Icon = null;
             this.MaximizeBox = false;
             this.MinimizeBox = false;
             this.Name = "FormReboot";
             this.ShowInTaskbar = false;
             this.Load += new System.EventHandler(this.FormReboot_Load);
             this.groupBoxPrompt.ResumeLayout(false);
             this.ResumeLayout(false);
         }

         protected override CreateParams CreateParams
         {
             get
             {
                 // Read when the window handle is created; it builds its own OtherInfo instead of
                 // using m_bRightToLeft, and mirrors the layout only outside the designer.
                 CreateParams p = base.CreateParams;
                 OtherInfo agentInfo = new OtherInfo();
                 if (agentInfo.RightToLeft && !this.DesignMode)
                 {
                     p.ExStyle |= WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
                 }
                 return p;
             }
         }
        private void timer_Tick(object sender, EventArgs e)
        {
            // With the timer at 1000 ms and a start of "30", ticks count 30 down to 0 and the next
            // tick closes the form, about 31 seconds in all.
            if (Convert.ToInt32(this.labelTime.Text) <= 0)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.labelTime.Text = (Convert.ToInt32(this.labelTime.Text) - 1).ToString();
            }
        }
        private void buttonReboot_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #region 屏蔽窗口关闭操作 ALT+F4
        /// <summary>
        /// 屏蔽窗口关闭操作 ALT+F4
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            //禁用ALT+F4组合键关闭窗口
            if (m.Msg == 0x0112 && (int)m.WParam == 61536)
            {
                //屏蔽关闭窗口消息
                return;
            }
            base.WndProc(ref m);
        }
        #endregion
        ////////////////////////////////////////////////////////////////////////////////
        // 窗口有关机操作，即有退出windows事件，
        // 取消按钮、窗口的确认按钮需要隐藏
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// FormReboot_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormReboot_Load(object sender, EventArgs e)
        {
            // When set, both buttons are hidden, so the dialog can only end through the countdown.
            if (TCEngine.m_bHideButton)
            {
                // 隐藏按钮
                ButtonStatus = false;
            }
            else
            {
                // 显示按钮
                ButtonStatus = true;
            }

            // Cleared after use, so hiding applies to this one showing and later dialogs show
            // their buttons unless the flag is set again.
            TCEngine.m_bHideButton = false;
        }
        #region 公共资源
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// 按钮状态
        /// </summary>
        public bool ButtonStatus
        {
            // Write-only; it always shows or hides both buttons together.
            set
            {
                this.buttonCancel.Visible = value;
                this.buttonReboot.Visible = value;
            }
        }
        #endregion
    }
}

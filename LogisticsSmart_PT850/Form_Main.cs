/*
 * Shows the scan main menu: each button opens one scan, query or settings form as a modal dialog
 * and disposes it once closed, so one child form at a time runs above this menu. Leaving the
 * program has two routes that share the IsExit flag: the logout button confirms and then closes,
 * while any other close is confirmed in the Closing handler. IsExit stops the Closing handler from
 * asking again after the logout button has already asked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace LogisticsSmart_PT850
{
	public class Form_Main : System.Windows.Forms.Form
	{
		#region 窗体变量申明
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bt_Scan_Receive;
		private System.Windows.Forms.Button bt_Scan_Outgoing;
		private System.Windows.Forms.Button bt_Scan_Arrive;
		private System.Windows.Forms.Button bt_Scan_Send;
		private System.Windows.Forms.Button bt_Scan_Puzzle;
		private Button bt_Scan_Stay;
		private Button bt_Scan_Outgoing_Sure;
		private Button bt_Scan_Arrive_Sure;
		private Button bt_Scan_RecordSelect;
		private Button Exit;
		private Button bt_Scan_Sign;
        private Button bt_Set;
        private Button bt_Scan_Multiple;
        private Button bt_Scan_Load;
        private Button bt_Scan_Unload;
        private Button bt_Scan_Bag;
        private Button bt_Scan_Unbag;
        private Button bt_Scan_Transfer;
        private Button bt_Scan_Storage;
        #endregion

        public Form_Main()
		{			
			InitializeComponent();
		}

		#region 窗体释放内存处理
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region 窗体组件初始化
		/// <summary>
		/// The lowest button sits at y=409 and is 30 high, while the client area is only 295 high,
		/// so the AutoScroll setting below is what lets the lower rows be reached.
		/// </summary>
		private void InitializeComponent()
		{
            this.bt_Scan_Receive = new System.Windows.Forms.Button();
            this.bt_Scan_Outgoing = new System.Windows.Forms.Button();
            this.bt_Scan_Arrive = new System.Windows.Forms.Button();
            this.bt_Scan_Send = new System.Windows.Forms.Button();
            this.bt_Scan_Puzzle = new System.Windows.Forms.Button();
            this.bt_Scan_Stay = new System.Windows.Forms.Button();
            this.bt_Scan_Outgoing_Sure = new System.Windows.Forms.Button();
            this.bt_Scan_Arrive_Sure = new System.Windows.Forms.Button();
            this.bt_Scan_RecordSelect = new System.Windows.Forms.Button();
            this.Exit = new System.Windows.Forms.Button();
            this.bt_Scan_Sign = new System.Windows.Forms.Button();
            this.bt_Set = new System.Windows.Forms.Button();
            this.bt_Scan_Multiple = new System.Windows.Forms.Button();
            this.bt_Scan_Load = new System.Windows.Forms.Button();
            this.bt_Scan_Unload = new System.Windows.Forms.Button();
            this.bt_Scan_Bag = new System.Windows.Forms.Button();
            this.bt_Scan_Unbag = new System.Windows.Forms.Button();
            this.bt_Scan_Transfer = new System.Windows.Forms.Button();
            this.bt_Scan_Storage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bt_Scan_Receive
            // 
            this.bt_Scan_Receive.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Receive.Location = new System.Drawing.Point(11, 22);
            this.bt_Scan_Receive.Name = "bt_Scan_Receive";
            this.bt_Scan_Receive.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Receive.TabIndex = 0;
            this.bt_Scan_Receive.Text = "收件[1]";
            this.bt_Scan_Receive.Click += new System.EventHandler(this.bt_Scan_Receive_Click);
            // 
            // bt_Scan_Outgoing
            // 
            this.bt_Scan_Outgoing.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Outgoing.Location = new System.Drawing.Point(127, 22);
            this.bt_Scan_Outgoing.Name = "bt_Scan_Outgoing";
            this.bt_Scan_Outgoing.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Outgoing.TabIndex = 1;
            this.bt_Scan_Outgoing.Text = "发件[2]";
            this.bt_Scan_Outgoing.Click += new System.EventHandler(this.bt_Scan_Outgoing_Click);
            // 
            // bt_Scan_Arrive
            // 
            this.bt_Scan_Arrive.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Arrive.Location = new System.Drawing.Point(11, 65);
            this.bt_Scan_Arrive.Name = "bt_Scan_Arrive";
            this.bt_Scan_Arrive.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Arrive.TabIndex = 2;
            this.bt_Scan_Arrive.Text = "到件[3]";
            this.bt_Scan_Arrive.Click += new System.EventHandler(this.bt_Scan_Arrive_Click);
            // 
            // bt_Scan_Send
            // 
            this.bt_Scan_Send.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Send.Location = new System.Drawing.Point(127, 65);
            this.bt_Scan_Send.Name = "bt_Scan_Send";
            this.bt_Scan_Send.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Send.TabIndex = 3;
            this.bt_Scan_Send.Text = "派件[4]";
            this.bt_Scan_Send.Click += new System.EventHandler(this.bt_Scan_Send_Click);
            // 
            // bt_Scan_Puzzle
            // 
            this.bt_Scan_Puzzle.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Puzzle.Location = new System.Drawing.Point(11, 108);
            this.bt_Scan_Puzzle.Name = "bt_Scan_Puzzle";
            this.bt_Scan_Puzzle.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Puzzle.TabIndex = 4;
            this.bt_Scan_Puzzle.Text = "问题件[5]";
            this.bt_Scan_Puzzle.Click += new System.EventHandler(this.bt_Scan_Puzzle_Click);
            // 
            // bt_Scan_Stay
            // 
            this.bt_Scan_Stay.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Stay.Location = new System.Drawing.Point(127, 108);
            this.bt_Scan_Stay.Name = "bt_Scan_Stay";
            this.bt_Scan_Stay.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Stay.TabIndex = 5;
            this.bt_Scan_Stay.Text = "留仓件[6]";
            this.bt_Scan_Stay.Click += new System.EventHandler(this.bt_Scan_Stay_Click);
            // 
            // bt_Scan_Outgoing_Sure
            // 
            this.bt_Scan_Outgoing_Sure.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Outgoing_Sure.Location = new System.Drawing.Point(11, 151);
            this.bt_Scan_Outgoing_Sure.Name = "bt_Scan_Outgoing_Sure";
            this.bt_Scan_Outgoing_Sure.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Outgoing_Sure.TabIndex = 6;
            this.bt_Scan_Outgoing_Sure.Text = "发件确认[7]";
            this.bt_Scan_Outgoing_Sure.Click += new System.EventHandler(this.bt_Scan_Outgoing_Sure_Click);
            // 
            // bt_Scan_Arrive_Sure
            // 
            this.bt_Scan_Arrive_Sure.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Arrive_Sure.Location = new System.Drawing.Point(127, 151);
            this.bt_Scan_Arrive_Sure.Name = "bt_Scan_Arrive_Sure";
            this.bt_Scan_Arrive_Sure.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Arrive_Sure.TabIndex = 7;
            this.bt_Scan_Arrive_Sure.Text = "到件确认[8]";
            this.bt_Scan_Arrive_Sure.Click += new System.EventHandler(this.bt_Scan_Arrive_Sure_Click);
            // 
            // bt_Scan_RecordSelect
            // 
            this.bt_Scan_RecordSelect.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_RecordSelect.Location = new System.Drawing.Point(11, 194);
            this.bt_Scan_RecordSelect.Name = "bt_Scan_RecordSelect";
            this.bt_Scan_RecordSelect.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_RecordSelect.TabIndex = 8;
            this.bt_Scan_RecordSelect.Text = "查询/上传[9]";
            this.bt_Scan_RecordSelect.Click += new System.EventHandler(this.bt_Scan_RecordSelect_Click);
            // 
            // Exit
            // 
            this.Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.Exit.Location = new System.Drawing.Point(127, 237);
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(100, 30);
            this.Exit.TabIndex = 11;
            this.Exit.Text = "注销[0]";
            this.Exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // bt_Scan_Sign
            // 
            this.bt_Scan_Sign.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Sign.Location = new System.Drawing.Point(127, 194);
            this.bt_Scan_Sign.Name = "bt_Scan_Sign";
            this.bt_Scan_Sign.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Sign.TabIndex = 9;
            this.bt_Scan_Sign.Text = "签收[10]";
            this.bt_Scan_Sign.Click += new System.EventHandler(this.bt_Scan_Sign_Click);
            // 
            // bt_Set
            // 
            this.bt_Set.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Set.Location = new System.Drawing.Point(11, 237);
            this.bt_Set.Name = "bt_Set";
            this.bt_Set.Size = new System.Drawing.Size(100, 30);
            this.bt_Set.TabIndex = 10;
            this.bt_Set.Text = "设置[11]";
            this.bt_Set.Click += new System.EventHandler(this.bt_Set_Click);
            // 
            // bt_Scan_Multiple
            // 
            this.bt_Scan_Multiple.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Multiple.Location = new System.Drawing.Point(11, 280);
            this.bt_Scan_Multiple.Name = "bt_Scan_Multiple";
            this.bt_Scan_Multiple.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Multiple.TabIndex = 12;
            this.bt_Scan_Multiple.Text = "一票多件扫描[12]";
            this.bt_Scan_Multiple.Click += new System.EventHandler(this.bt_Scan_Multiple_Click);
            // 
            // bt_Scan_Load
            // 
            this.bt_Scan_Load.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Load.Location = new System.Drawing.Point(127, 280);
            this.bt_Scan_Load.Name = "bt_Scan_Load";
            this.bt_Scan_Load.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Load.TabIndex = 13;
            this.bt_Scan_Load.Text = "押车员上货[13]";
            this.bt_Scan_Load.Click += new System.EventHandler(this.bt_Scan_Load_Click);
            // 
            // bt_Scan_Unload
            // 
            this.bt_Scan_Unload.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Unload.Location = new System.Drawing.Point(11, 323);
            this.bt_Scan_Unload.Name = "bt_Scan_Unload";
            this.bt_Scan_Unload.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Unload.TabIndex = 14;
            this.bt_Scan_Unload.Text = "押车员下货[14]";
            this.bt_Scan_Unload.Click += new System.EventHandler(this.bt_Scan_Unload_Click);
            // 
            // bt_Scan_Bag
            // 
            this.bt_Scan_Bag.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Bag.Location = new System.Drawing.Point(127, 323);
            this.bt_Scan_Bag.Name = "bt_Scan_Bag";
            this.bt_Scan_Bag.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Bag.TabIndex = 15;
            this.bt_Scan_Bag.Text = "装袋扫描[15]";
            this.bt_Scan_Bag.Click += new System.EventHandler(this.bt_Scan_Bag_Click);
            // 
            // bt_Scan_Unbag
            // 
            this.bt_Scan_Unbag.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Unbag.Location = new System.Drawing.Point(11, 366);
            this.bt_Scan_Unbag.Name = "bt_Scan_Unbag";
            this.bt_Scan_Unbag.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Unbag.TabIndex = 16;
            this.bt_Scan_Unbag.Text = "拆袋扫描[16]";
            this.bt_Scan_Unbag.Click += new System.EventHandler(this.bt_Scan_Unbag_Click);
            // 
            // bt_Scan_Transfer
            // 
            this.bt_Scan_Transfer.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Transfer.Location = new System.Drawing.Point(127, 366);
            this.bt_Scan_Transfer.Name = "bt_Scan_Transfer";
            this.bt_Scan_Transfer.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Transfer.TabIndex = 17;
            this.bt_Scan_Transfer.Text = "转单扫描[17]";
            this.bt_Scan_Transfer.Click += new System.EventHandler(this.bt_Scan_Transfer_Click);
            // 
            // bt_Scan_Storage
            // 
            this.bt_Scan_Storage.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Scan_Storage.Location = new System.Drawing.Point(11, 409);
            this.bt_Scan_Storage.Name = "bt_Scan_Storage";
            this.bt_Scan_Storage.Size = new System.Drawing.Size(100, 30);
            this.bt_Scan_Storage.TabIndex = 18;
            this.bt_Scan_Storage.Text = "收件入库[18]";
            this.bt_Scan_Storage.Click += new System.EventHandler(this.bt_Scan_Storage_Click);
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Scan_Storage);
            this.Controls.Add(this.bt_Scan_Transfer);
            this.Controls.Add(this.bt_Scan_Unbag);
            this.Controls.Add(this.bt_Scan_Bag);
            this.Controls.Add(this.bt_Scan_Unload);
            this.Controls.Add(this.bt_Scan_Load);
            this.Controls.Add(this.bt_Scan_Multiple);
            this.Controls.Add(this.bt_Set);
            this.Controls.Add(this.Exit);
            this.Controls.Add(this.bt_Scan_Sign);
            this.Controls.Add(this.bt_Scan_RecordSelect);
            this.Controls.Add(this.bt_Scan_Arrive_Sure);
            this.Controls.Add(this.bt_Scan_Outgoing_Sure);
            this.Controls.Add(this.bt_Scan_Stay);
            this.Controls.Add(this.bt_Scan_Puzzle);
            this.Controls.Add(this.bt_Scan_Send);
            this.Controls.Add(this.bt_Scan_Arrive);
            this.Controls.Add(this.bt_Scan_Outgoing);
            this.Controls.Add(this.bt_Scan_Receive);
            this.Name = "Form_Main";
            this.Text = "扫描主菜单";
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Main_Closing);
            this.ResumeLayout(false);

		}
		#endregion

		#region 操作菜单
        /// <summary>
        /// Set only by Exit_Click after the user confirms; Form_Main_Closing reads it to skip its
        /// own prompt.
        /// </summary>
        private bool IsExit = false;
		private void Exit_Click(object sender, EventArgs e)
		{
			// MessageBoxDefaultButton.Button1 makes OK the preselected choice, and only OK leads
			// on to closing.
			if (MessageBox.Show("你确定要退出系统吗?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
			{
                IsExit = true;
				// Close raises Closing; because IsExit is already true, the handler lets it
				// through without a second question.
				this.Close();
			}	
		}
        #endregion

        #region 功能操作按钮
        /// <summary>
        /// Every menu handler has this shape: ShowDialog blocks until the child form closes, and
        /// Dispose is then called because a form shown with ShowDialog is hidden on close, not
        /// disposed.
        /// </summary>
        private void bt_Scan_Receive_Click(object sender, EventArgs e)
        {
            Form_Scan_SJ_Index frm = new Form_Scan_SJ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Outgoing_Click(object sender, EventArgs e)
        {
            Form_Scan_FJ_Index frm = new Form_Scan_FJ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Arrive_Click(object sender, EventArgs e)
        {
            Form_Scan_DJ_Index frm = new Form_Scan_DJ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Send_Click(object sender, EventArgs e)
        {
            Form_Scan_PJ_Index frm = new Form_Scan_PJ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }
       
        private void bt_Scan_Puzzle_Click(object sender, EventArgs e)
        {
            Form_Scan_WT_Main frm = new Form_Scan_WT_Main();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Stay_Click(object sender, EventArgs e)
        {
            Form_Scan_LC_Main frm = new Form_Scan_LC_Main();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Outgoing_Sure_Click(object sender, EventArgs e)
        {
            Form_Scan_FQ_Index frm = new Form_Scan_FQ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Arrive_Sure_Click(object sender, EventArgs e)
        {
            Form_Scan_DQ_Index frm = new Form_Scan_DQ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_RecordSelect_Click(object sender, EventArgs e)
        {
            Form_Query frm = new Form_Query();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Multiple_Click(object sender, EventArgs e)
        {
            Form_Scan_YPDJ_Index frm = new Form_Scan_YPDJ_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Load_Click(object sender, EventArgs e)
        {
            Form_Scan_YCSH_Index frm = new Form_Scan_YCSH_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Unload_Click(object sender, EventArgs e)
        {
            Form_Scan_YCXH_Index frm = new Form_Scan_YCXH_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Bag_Click(object sender, EventArgs e)
        {
            Form_Scan_ZD_Index frm = new Form_Scan_ZD_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Unbag_Click(object sender, EventArgs e)
        {
            Form_Scan_CD_Index frm = new Form_Scan_CD_Index();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Transfer_Click(object sender, EventArgs e)
        {
            Form_Scan_ZHD_Main frm = new Form_Scan_ZHD_Main();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Storage_Click(object sender, EventArgs e)
        {
            // The operator takes the parcels in under his own ID and his name from RY.TXT.
            AppConfig app = new AppConfig();
            // The object initializer assigns RYCode and RYName before ShowDialog, so both are set
            // by the time the child form loads; the name lookup runs again on every click.
            Form_Scan_SJRK_Main frm = new Form_Scan_SJRK_Main { RYCode = Form_Login.UserId, RYName = app.GetUserNameByUserId(Form_Login.UserId) };
            frm.ShowDialog();
            frm.Dispose();
        }

        #endregion

        private void bt_Set_Click(object sender, EventArgs e)
        {
            Form_Set frm = new Form_Set();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void bt_Scan_Sign_Click(object sender, EventArgs e)
        {
            Form_Scan_QS_Main frm = new Form_Scan_QS_Main();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void Form_Main_Load(object sender, EventArgs e)
        {
            AppConfig appConfig = new AppConfig();
        }


        private void Form_Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // IsExit is false when the form is closed by any route other than the logout button.
            // In that case the question is asked here, and Cancel keeps the menu open by setting
            // e.Cancel. OK, or an IsExit that is already set, lets the close go ahead.
            if (!IsExit && MessageBox.Show("你确定要退出系统吗?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                e.Cancel = true;                
            };
        }
	}
}

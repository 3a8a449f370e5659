/*
 * A fixed-size modal dialog that starts with a Cancel result; callers set its caption, button
 * texts, size and left-button state through properties before showing it. The left button returns
 * No and closes the dialog, while the right button starts a browser process and leaves the dialog
 * open. MyListViewItem is a list view item that carries one extra integer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace selvalin
{
    public class MyListViewItem : ListViewItem
    {
        /// <summary>
        /// Extra integer stored with the item; nothing in this class reads it, so its meaning comes
        /// from whoever sets it.
        /// </summary>
        public int IntDtIndex = 0;
        public MyListViewItem(string text)
        {
            this.Text = text;
        }
    }
	public class SAIMESSAGE : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label Label_text;
		private System.Windows.Forms.Button Btn_left;
		private System.Windows.Forms.Button Btn_right;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SAIMESSAGE()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Set after InitializeComponent so that closing through the title bar yields Cancel,
			// which callers can tell apart from the No set by the left button.
			DialogResult=DialogResult.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		public string Msg_caption
		{
			get{return this.Text;}
			set{this.Text=value;}
		}
		public string Msg_text
		{
			set{
				// Only the exact string "limit" reveals the hidden label; any other value,
				// including null, changes nothing, and no path hides the label again.
				if (value=="limit")
					Label_text.Visible=true;
			}
		}
		public string Btn_left_text
		{
			get{return this.Btn_left.Text;}
			set{this.Btn_left.Text=value;}
		}
		public string Btn_right_text
		{
			get{return this.Btn_right.Text;}
			set{this.Btn_right.Text=value;}
		}
        public int Msg_width
        {
            get { return this.Size.Width; }
            // Replaces the width and keeps the current height; Size covers the whole window
            // including borders, not just the client area.
            set { this.Size = new Size(value, this.Height); }
        }
        public int Msg_height
        {
            get { return this.Size.Height; }
            set { this.Size = new Size(this.Width, value); }
        }
		public bool Btn_left_enabled
		{
			set{this.Btn_left.Enabled=value;}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Label_text = new System.Windows.Forms.Label();
			this.Btn_left = new System.Windows.Forms.Button();
			this.Btn_right = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// Label_text
			// 
			this.Label_text.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.Label_text.Location = new System.Drawing.Point(88, 268);
			this.Label_text.Name = "Label_text";
			this.Label_text.Size = new System.Drawing.Size(336, 32);
			this.Label_text.TabIndex = 0;
			this.Label_text.Text = "더 이상 전표 입력이 불가능 합니다";
			this.Label_text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Label_text.Visible = false;
			// 
			// Btn_left
			// 
			this.Btn_left.Location = new System.Drawing.Point(128, 316);
			this.Btn_left.Name = "Btn_left";
			this.Btn_left.Size = new System.Drawing.Size(248, 24);
			this.Btn_left.TabIndex = 1;
			this.Btn_left.Text = "체험판(평가판)으로 작업 계속하기";
			this.Btn_left.Click += new System.EventHandler(this.Btn_left_Click);
			// 
			// Btn_right
			// 
			this.Btn_right.Location = new System.Drawing.Point(128, 204);
			this.Btn_right.Name = "Btn_right";
			this.Btn_right.Size = new System.Drawing.Size(248, 24);
			this.Btn_right.TabIndex = 2;
			this.Btn_right.Text = "정식 제품 구매 페이지로 이동하기";
			this.Btn_right.Click += new System.EventHandler(this.Btn_right_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("굴림", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.Location = new System.Drawing.Point(52, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "New 이지판매재고관리를 사용해 주셔서 감사합니다.";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label2.Location = new System.Drawing.Point(4, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(488, 40);
			this.label2.TabIndex = 4;
			this.label2.Text = "본 프로그램은 체험판(평가판)으로 정품과 같은 모든 기능을 체험할 수 있습니다. 단, (매출,매입,수금,지급,입출금)전표 입력이 100건으로 제한되어 있습니다.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label3.Location = new System.Drawing.Point(16, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(464, 72);
			this.label3.TabIndex = 5;
			this.label3.Text = "2003년 3.0 버전을 시작으로 4.0 버전 이후 2007년 New이지판매재고관리를 출시하게 되었습니다.  보다 편리한 기능과 사용자 요구에 따른 업데이트로 체험판 사용자 60% 이상이 정품을 구매하고 있습니다.                       " +
		"         New 이지판매재고관리는 고객의 업무 시간을 절약해 드립니다.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label4.Location = new System.Drawing.Point(84, 268);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(344, 32);
			this.label4.TabIndex = 6;
			this.label4.Text = "프로그램 구입 전에 더 많은 기능 테스트 하기 원하시면 아래 단추를 눌러 전표 작업을 계속 하십시오";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(12, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 4);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(13, 244);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(471, 4);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			// 
			// SAIMESSAGE
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(506, 352);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Btn_right);
			this.Controls.Add(this.Btn_left);
			this.Controls.Add(this.Label_text);
			this.Controls.Add(this.label4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SAIMESSAGE";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "등록안내";
			this.ResumeLayout(false);

		}
		#endregion

		private void Btn_left_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.No;
			Close();
		}

		private void Btn_right_Click(object sender, System.EventArgs e)
		{
			// Neither DialogResult nor Close is touched here, so the modal dialog stays open after
			// the browser starts.
			System.Diagnostics.Process.Start("explorer.exe", "http://www.sollerex.example/html/03/01.php");
		}
    }
}

namespace Obsalin
{
    partial class FrmLansaRio
    {
        private System.ComponentModel.IContainer components = null;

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
            this.PanelTop = new System.Windows.Forms.FlowLayoutPanel();
            this.Category = new System.Windows.Forms.ComboBox();
            this.LimitResults = new System.Windows.Forms.NumericUpDown();
            this.SaveToList = new System.Windows.Forms.ComboBox();
            this.BtnAddList = new System.Windows.Forms.Button();
            this.BtnRefreshList = new System.Windows.Forms.Button();
            this.BtnProses = new System.Windows.Forms.Button();
            this.BtnContinue = new System.Windows.Forms.Button();
            this.BtnOtherOptions = new System.Windows.Forms.Button();
            this.BtnActions = new System.Windows.Forms.Button();
            this.BtnExportToExcel = new System.Windows.Forms.Button();
            this.Progres = new System.Windows.Forms.ProgressBar();
            this.Waiting = new System.Windows.Forms.ProgressBar();
            this.Browser = new Scraper_Base.Common.Browser();
            this.Result = new Obsalin.LansaRio.LeadGrid();
            this.timerSaveSetting = new System.Windows.Forms.Timer(this.components);
            this.timerSaveToDb = new System.Windows.Forms.Timer(this.components);
            this.TimerWaiting = new System.Windows.Forms.Timer(this.components);
            this.PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Result)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelTop
            // 
            this.PanelTop.AutoSize = true;
            this.PanelTop.Controls.Add(this.Category);
            this.PanelTop.Controls.Add(this.LimitResults);
            this.PanelTop.Controls.Add(this.SaveToList);
            this.PanelTop.Controls.Add(this.BtnAddList);
            this.PanelTop.Controls.Add(this.BtnRefreshList);
            this.PanelTop.Controls.Add(this.BtnProses);
            this.PanelTop.Controls.Add(this.BtnContinue);
            this.PanelTop.Controls.Add(this.BtnOtherOptions);
            this.PanelTop.Controls.Add(this.BtnActions);
            this.PanelTop.Controls.Add(this.BtnExportToExcel);
            this.PanelTop.Controls.Add(this.Progres);
            this.PanelTop.Controls.Add(this.Waiting);
            this.PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelTop.Name = "PanelTop";
            // 
            // Category
            // 
            this.Category.Name = "Category";
            // 
            // LimitResults
            // 
            this.LimitResults.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.LimitResults.Name = "LimitResults";
            this.LimitResults.Size = new System.Drawing.Size(80, 20);
            // 
            // SaveToList
            // 
            this.SaveToList.Name = "SaveToList";
            // 
            // BtnAddList
            // 
            this.BtnAddList.AutoSize = true;
            this.BtnAddList.Name = "BtnAddList";
            this.BtnAddList.Text = "Add List";
            // 
            // BtnRefreshList
            // 
            this.BtnRefreshList.AutoSize = true;
            this.BtnRefreshList.Name = "BtnRefreshList";
            this.BtnRefreshList.Text = "Refresh";
            // 
            // BtnProses
            // 
            this.BtnProses.AutoSize = true;
            this.BtnProses.Name = "BtnProses";
            this.BtnProses.Text = Sunny.UI.BaseConfig<Obsalin.LansaRio.CT>.Current.Start;
            this.BtnProses.Click += new System.EventHandler(this.BtnProses_Click);
            // 
            // BtnContinue
            // 
            this.BtnContinue.AutoSize = true;
            this.BtnContinue.Name = "BtnContinue";
            this.BtnContinue.Text = "Continue";
            this.BtnContinue.Visible = false;
            this.BtnContinue.Click += new System.EventHandler(this.BtnContinue_Click);
            // 
            // BtnOtherOptions
            // 
            this.BtnOtherOptions.AutoSize = true;
            this.BtnOtherOptions.Name = "BtnOtherOptions";
            this.BtnOtherOptions.Text = "Options";
            // 
            // BtnActions
            // 
            this.BtnActions.AutoSize = true;
            this.BtnActions.Name = "BtnActions";
            this.BtnActions.Text = "Actions";
            // 
            // BtnExportToExcel
            // 
            this.BtnExportToExcel.AutoSize = true;
            this.BtnExportToExcel.Name = "BtnExportToExcel";
            this.BtnExportToExcel.Text = "Export";
            this.BtnExportToExcel.Visible = false;
            // 
            // Progres
            // 
            this.Progres.Name = "Progres";
            this.Progres.Visible = false;
            // 
            // Waiting
            // 
            this.Waiting.Name = "Waiting";
            this.Waiting.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.Waiting.Visible = false;
            // 
            // Browser
            // 
            this.Browser.Dock = System.Windows.Forms.DockStyle.Right;
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(300, 400);
            // 
            // Result
            // 
            this.Result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Result.Name = "Result";
            // 
            // timerSaveSetting
            // 
            this.timerSaveSetting.Interval = 60000;
            this.timerSaveSetting.Tick += new System.EventHandler(this.timerSaveSetting_Tick);
            // 
            // timerSaveToDb
            // 
            this.timerSaveToDb.Interval = 60000;
            // 
            // FrmLansaRio
            // 
            this.ClientSize = new System.Drawing.Size(1000, 500);
            this.Controls.Add(this.Result);
            this.Controls.Add(this.Browser);
            this.Controls.Add(this.PanelTop);
            this.Name = "FrmLansaRio";
            this.Text = "LansaRio";
            this.Load += new System.EventHandler(this.FrmLansaRio_Load);
            this.PanelTop.ResumeLayout(false);
            this.PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Result)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel PanelTop;
        internal System.Windows.Forms.ComboBox Category;
        internal System.Windows.Forms.NumericUpDown LimitResults;
        internal System.Windows.Forms.ComboBox SaveToList;
        internal System.Windows.Forms.Button BtnAddList;
        internal System.Windows.Forms.Button BtnRefreshList;
        internal System.Windows.Forms.Button BtnProses;
        internal System.Windows.Forms.Button BtnContinue;
        internal System.Windows.Forms.Button BtnOtherOptions;
        internal System.Windows.Forms.Button BtnActions;
        internal System.Windows.Forms.Button BtnExportToExcel;
        internal System.Windows.Forms.ProgressBar Progres;
        internal System.Windows.Forms.ProgressBar Waiting;
        internal Scraper_Base.Common.Browser Browser;
        internal Obsalin.LansaRio.LeadGrid Result;
        private System.Windows.Forms.Timer timerSaveSetting;
        private System.Windows.Forms.Timer timerSaveToDb;
        private System.Windows.Forms.Timer TimerWaiting;
    }
}

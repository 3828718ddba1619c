namespace SyraRio.VisualElements
{
    partial class HistoryNotation
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource notationHelperBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn index;
        private System.Windows.Forms.DataGridViewTextBoxColumn WhiteMove;
        private System.Windows.Forms.DataGridViewTextBoxColumn BlackMove;
        private System.Windows.Forms.DataGridViewTextBoxColumn WhiteReserve;
        private System.Windows.Forms.DataGridViewTextBoxColumn BlackReserve;
        private System.Windows.Forms.DataGridViewTextBoxColumn Comments;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem whiteReserveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackReserveToolStripMenuItem;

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
            this.notationHelperBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WhiteMove = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BlackMove = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WhiteReserve = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BlackReserve = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Comments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.whiteReserveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackReserveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.notationHelperBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.index,
            this.WhiteMove,
            this.BlackMove,
            this.WhiteReserve,
            this.BlackReserve,
            this.Comments});
            this.dataGridView1.DataSource = this.notationHelperBindingSource;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 18;
            this.dataGridView1.Size = new System.Drawing.Size(390, 310);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            // 
            // index
            // 
            this.index.DataPropertyName = "index";
            this.index.HeaderText = "#";
            this.index.MaxInputLength = 50;
            this.index.Name = "index";
            this.index.ReadOnly = true;
            this.index.Width = 20;
            // 
            // WhiteMove
            // 
            this.WhiteMove.DataPropertyName = "WhiteMove";
            this.WhiteMove.HeaderText = "White";
            this.WhiteMove.MaxInputLength = 128;
            this.WhiteMove.Name = "WhiteMove";
            this.WhiteMove.ReadOnly = true;
            this.WhiteMove.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.WhiteMove.Width = 60;
            // 
            // BlackMove
            // 
            this.BlackMove.DataPropertyName = "BlackMove";
            this.BlackMove.HeaderText = "Black";
            this.BlackMove.MaxInputLength = 128;
            this.BlackMove.Name = "BlackMove";
            this.BlackMove.ReadOnly = true;
            this.BlackMove.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.BlackMove.Width = 60;
            // 
            // WhiteReserve
            // 
            this.WhiteReserve.DataPropertyName = "WhiteReserve";
            this.WhiteReserve.HeaderText = "WhiteReserve";
            this.WhiteReserve.MaxInputLength = 128;
            this.WhiteReserve.Name = "WhiteReserve";
            this.WhiteReserve.ReadOnly = true;
            this.WhiteReserve.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.WhiteReserve.Width = 70;
            // 
            // BlackReserve
            // 
            this.BlackReserve.DataPropertyName = "BlackReserve";
            this.BlackReserve.HeaderText = "BlackReserve";
            this.BlackReserve.MaxInputLength = 128;
            this.BlackReserve.Name = "BlackReserve";
            this.BlackReserve.ReadOnly = true;
            this.BlackReserve.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.BlackReserve.Width = 70;
            // 
            // Comments
            // 
            this.Comments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Comments.HeaderText = "Comments";
            this.Comments.MaxInputLength = 128;
            this.Comments.MinimumWidth = 20;
            this.Comments.Name = "Comments";
            this.Comments.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whiteReserveToolStripMenuItem,
            this.blackReserveToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // whiteReserveToolStripMenuItem
            // 
            this.whiteReserveToolStripMenuItem.Name = "whiteReserveToolStripMenuItem";
            this.whiteReserveToolStripMenuItem.Text = "White reserve";
            this.whiteReserveToolStripMenuItem.Click += new System.EventHandler(this.whiteReserveToolStripMenuItem_Click);
            // 
            // blackReserveToolStripMenuItem
            // 
            this.blackReserveToolStripMenuItem.Name = "blackReserveToolStripMenuItem";
            this.blackReserveToolStripMenuItem.Text = "Black reserve";
            this.blackReserveToolStripMenuItem.Click += new System.EventHandler(this.blackReserveToolStripMenuItem_Click);
            // 
            // HistoryNotation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.dataGridView1);
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "HistoryNotation";
            this.Size = new System.Drawing.Size(390, 310);
            ((System.ComponentModel.ISupportInitialize)(this.notationHelperBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

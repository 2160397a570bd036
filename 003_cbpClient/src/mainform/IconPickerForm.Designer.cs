using System;
using System.Drawing;
using System.Windows.Forms;

// IconPickerForm - the icon chooser of the user-game editors (the half beside IconPickerForm.cs):
// the icons 1 .. _iconLimit-1 in a grid; a click chooses one and closes, Esc closes without a choice.
public sealed partial class IconPickerForm
{
        private PictureBox[] _iconBoxes;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconPickerForm));
            this.lblTitle = new System.Windows.Forms.Label();
            this.grbIcons = new System.Windows.Forms.GroupBox();
            this.pibSelected = new System.Windows.Forms.PictureBox();
            this.pibPreview = new System.Windows.Forms.PictureBox();
            this.imlIcon = new System.Windows.Forms.ImageList(this.components);
            this.pibIcon1 = new PictureBox(); this.pibIcon2 = new PictureBox(); this.pibIcon3 = new PictureBox();
            this.pibIcon4 = new PictureBox(); this.pibIcon5 = new PictureBox(); this.pibIcon6 = new PictureBox();
            this.pibIcon7 = new PictureBox(); this.pibIcon8 = new PictureBox(); this.pibIcon9 = new PictureBox();
            this.pibIcon10 = new PictureBox(); this.pibIcon11 = new PictureBox(); this.pibIcon12 = new PictureBox();
            this.pibIcon13 = new PictureBox(); this.pibIcon14 = new PictureBox(); this.pibIcon15 = new PictureBox();
            this.pibIcon16 = new PictureBox(); this.pibIcon17 = new PictureBox(); this.pibIcon18 = new PictureBox();
            this.pibIcon19 = new PictureBox(); this.pibIcon20 = new PictureBox(); this.pibIcon21 = new PictureBox();
            this.pibIcon22 = new PictureBox(); this.pibIcon23 = new PictureBox(); this.pibIcon24 = new PictureBox();
            this._iconBoxes = new PictureBox[] { this.pibIcon1, this.pibIcon2, this.pibIcon3, this.pibIcon4, this.pibIcon5, this.pibIcon6,
                this.pibIcon7, this.pibIcon8, this.pibIcon9, this.pibIcon10, this.pibIcon11, this.pibIcon12,
                this.pibIcon13, this.pibIcon14, this.pibIcon15, this.pibIcon16, this.pibIcon17, this.pibIcon18,
                this.pibIcon19, this.pibIcon20, this.pibIcon21, this.pibIcon22, this.pibIcon23, this.pibIcon24 };
            this.grbIcons.SuspendLayout();
            this.SuspendLayout();
            this.imlIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcon.ImageStream")));
            this.imlIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 17);
            this.lblTitle.Text = "Click the icon of the game (Esc to keep it)";
            this.grbIcons.Location = new System.Drawing.Point(8, 28);
            this.grbIcons.Name = "grbIcons";
            this.grbIcons.Size = new System.Drawing.Size(248, 170);
            this.grbIcons.TabStop = false;
            for (int i = 0; i < this._iconBoxes.Length; i++)
            {
                PictureBox pibIcon = this._iconBoxes[i];
                pibIcon.Name = "pibIcon" + (i + 1).ToString();
                pibIcon.Location = new System.Drawing.Point(12 + (i % 6) * 38, 20 + (i / 6) * 36);
                pibIcon.Size = new System.Drawing.Size(32, 32);
                pibIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
                pibIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                pibIcon.Tag = i + 1;
                pibIcon.Cursor = Cursors.Hand;
                pibIcon.Click += new EventHandler(this.pibIcon_Click);
                pibIcon.MouseEnter += new EventHandler(this.pibIcon_MouseEnter);
                this.grbIcons.Controls.Add(pibIcon);
            }
            this.pibSelected.BackColor = System.Drawing.SystemColors.Highlight;
            this.pibSelected.Name = "pibSelected";
            this.pibSelected.Size = new System.Drawing.Size(36, 36);
            this.pibSelected.Visible = false;
            this.grbIcons.Controls.Add(this.pibSelected);
            this.pibPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pibPreview.Location = new System.Drawing.Point(266, 36);
            this.pibPreview.Name = "pibPreview";
            this.pibPreview.Size = new System.Drawing.Size(48, 48);
            this.pibPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pibPreview.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 206);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.grbIcons);
            this.Controls.Add(this.pibPreview);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IconPickerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Icon";
            this.KeyDown += new KeyEventHandler(this.IconPickerForm_KeyDown);
            this.grbIcons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region public methods
        public void CurrentIcon(int iconId)
        {
            _selectedIndex = iconId;
            _isClick = false;
            ShowSelected(iconId);
        }

        public void AllIcons()
        {
            _LoadData = true;
            for (int i = 0; i < _iconBoxes.Length; i++)
            {
                int iconId = i + 1;
                _iconBoxes[i].Visible = (iconId < _iconLimit);
                _iconBoxes[i].Image = (iconId < imlIcon.Images.Count) ? imlIcon.Images[iconId] : null;
            }
            ShowSelected(_selectedIndex);
            _LoadData = false;
            this.ShowDialog();
        }

        public bool ReturnIcon()
        {
            return !_ExistSaving;
        }

        public int ChosenIcon()
        {
            return _selectedIndex;
        }
        #endregion

        #region private methods
        private void ShowSelected(int iconId)
        {
            if (iconId > 0 && iconId <= _iconBoxes.Length)
            {
                PictureBox pibIcon = _iconBoxes[iconId - 1];
                pibSelected.Location = new Point(pibIcon.Left - 2, pibIcon.Top - 2);
                pibSelected.Visible = true;
                pibSelected.SendToBack();
                pibPreview.Image = pibIcon.Image;
            }
            else
            {
                pibSelected.Visible = false;
                pibPreview.Image = null;
            }
        }

        private void pibIcon_MouseEnter(object sender, EventArgs e)
        {
            pibPreview.Image = ((PictureBox)sender).Image;
        }

        private void pibIcon_Click(object sender, EventArgs e)
        {
            _isClick = true;
            _selectedIndex = (int)((PictureBox)sender).Tag;
            _ExistSaving = true;
            ShowSelected(_selectedIndex);
            Close();
        }

        private void IconPickerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
        #endregion
}

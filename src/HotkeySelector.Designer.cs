namespace ClipCycler {
  partial class HotkeySelector {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.Ctrl_Check = new System.Windows.Forms.CheckBox();
      this.Alt_Check = new System.Windows.Forms.CheckBox();
      this.Shift_Check = new System.Windows.Forms.CheckBox();
      this.Win_Check = new System.Windows.Forms.CheckBox();
      this.Key_Combo = new System.Windows.Forms.ComboBox();
      this.Set_Button = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // Ctrl_Check
      // 
      this.Ctrl_Check.AutoSize = true;
      this.Ctrl_Check.Location = new System.Drawing.Point(3, 3);
      this.Ctrl_Check.Name = "Ctrl_Check";
      this.Ctrl_Check.Size = new System.Drawing.Size(41, 17);
      this.Ctrl_Check.TabIndex = 0;
      this.Ctrl_Check.Text = "Ctrl";
      this.Ctrl_Check.UseVisualStyleBackColor = true;
      // 
      // Alt_Check
      // 
      this.Alt_Check.AutoSize = true;
      this.Alt_Check.Location = new System.Drawing.Point(50, 3);
      this.Alt_Check.Name = "Alt_Check";
      this.Alt_Check.Size = new System.Drawing.Size(38, 17);
      this.Alt_Check.TabIndex = 0;
      this.Alt_Check.Text = "Alt";
      this.Alt_Check.UseVisualStyleBackColor = true;
      // 
      // Shift_Check
      // 
      this.Shift_Check.AutoSize = true;
      this.Shift_Check.Location = new System.Drawing.Point(94, 3);
      this.Shift_Check.Name = "Shift_Check";
      this.Shift_Check.Size = new System.Drawing.Size(47, 17);
      this.Shift_Check.TabIndex = 0;
      this.Shift_Check.Text = "Shift";
      this.Shift_Check.UseVisualStyleBackColor = true;
      // 
      // Win_Check
      // 
      this.Win_Check.AutoSize = true;
      this.Win_Check.Location = new System.Drawing.Point(146, 3);
      this.Win_Check.Name = "Win_Check";
      this.Win_Check.Size = new System.Drawing.Size(45, 17);
      this.Win_Check.TabIndex = 0;
      this.Win_Check.Text = "Win";
      this.Win_Check.UseVisualStyleBackColor = true;
      // 
      // Key_Combo
      // 
      this.Key_Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Key_Combo.FormattingEnabled = true;
      this.Key_Combo.Location = new System.Drawing.Point(3, 26);
      this.Key_Combo.Name = "Key_Combo";
      this.Key_Combo.Size = new System.Drawing.Size(121, 21);
      this.Key_Combo.TabIndex = 1;
      // 
      // Set_Button
      // 
      this.Set_Button.Location = new System.Drawing.Point(130, 26);
      this.Set_Button.Name = "Set_Button";
      this.Set_Button.Size = new System.Drawing.Size(61, 23);
      this.Set_Button.TabIndex = 2;
      this.Set_Button.Text = "Set";
      this.Set_Button.UseVisualStyleBackColor = true;
      this.Set_Button.Click += new System.EventHandler(this.HotkeySet);
      // 
      // HotkeySelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.Set_Button);
      this.Controls.Add(this.Key_Combo);
      this.Controls.Add(this.Win_Check);
      this.Controls.Add(this.Shift_Check);
      this.Controls.Add(this.Alt_Check);
      this.Controls.Add(this.Ctrl_Check);
      this.Name = "HotkeySelector";
      this.Size = new System.Drawing.Size(195, 55);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckBox Ctrl_Check;
    private System.Windows.Forms.CheckBox Alt_Check;
    private System.Windows.Forms.CheckBox Shift_Check;
    private System.Windows.Forms.CheckBox Win_Check;
    private System.Windows.Forms.ComboBox Key_Combo;
    private System.Windows.Forms.Button Set_Button;
  }
}

namespace Sage.CRE.ABCommonInterfaces
{
    public partial class ABCreateOrLinkContactForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labelIntroParagraph1 = new System.Windows.Forms.Label();
            labelForThisSubject = new System.Windows.Forms.Label();
            companyRadioButton = new System.Windows.Forms.RadioButton();
            personRadioButton = new System.Windows.Forms.RadioButton();
            OKbutton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            selectPersonRadioButton = new System.Windows.Forms.RadioButton();
            selectCompanyRadioButton = new System.Windows.Forms.RadioButton();
            noABLinkRadioButton = new System.Windows.Forms.RadioButton();
            labelUseCase = new System.Windows.Forms.Label();
            labelOneTimeParagraph2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // labelIntroParagraph1
            // 
            labelIntroParagraph1.Location = new System.Drawing.Point(12, 47);
            labelIntroParagraph1.Name = "labelIntroParagraph1";
            labelIntroParagraph1.Size = new System.Drawing.Size(397, 34);
            labelIntroParagraph1.TabIndex = 0;
            labelIntroParagraph1.Text = "Choose one of the following options for the DIALOG_SUBJECT relationship to"
                + " an existing or new Address Book (AB) contact (either Company or Person).\r\n";
            // 
            // labelForThisSubject
            // 
            labelForThisSubject.AutoSize = true;
            labelForThisSubject.Location = new System.Drawing.Point(79, 137);
            labelForThisSubject.Name = "labelForThisSubject";
            labelForThisSubject.Size = new System.Drawing.Size(141, 13);
            labelForThisSubject.TabIndex = 1;
            labelForThisSubject.Text = "For this DIALOG_SUBJECT:";
            // 
            // companyRadioButton
            // 
            companyRadioButton.AutoSize = true;
            companyRadioButton.Location = new System.Drawing.Point(86, 187);
            companyRadioButton.Name = "companyRadioButton";
            companyRadioButton.Size = new System.Drawing.Size(191, 17);
            companyRadioButton.TabIndex = 3;
            companyRadioButton.TabStop = true;
            companyRadioButton.Text = "Create a new AB &Company contact";
            companyRadioButton.UseVisualStyleBackColor = true;
            // 
            // personRadioButton
            // 
            personRadioButton.AutoSize = true;
            personRadioButton.Location = new System.Drawing.Point(86, 210);
            personRadioButton.Name = "personRadioButton";
            personRadioButton.Size = new System.Drawing.Size(180, 17);
            personRadioButton.TabIndex = 4;
            personRadioButton.TabStop = true;
            personRadioButton.Text = "Create a new AB &Person contact";
            personRadioButton.UseVisualStyleBackColor = true;
            // 
            // OKbutton
            // 
            OKbutton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            OKbutton.Location = new System.Drawing.Point(124, 299);
            OKbutton.Name = "OKbutton";
            OKbutton.Size = new System.Drawing.Size(75, 23);
            OKbutton.TabIndex = 7;
            OKbutton.Text = "&OK";
            OKbutton.UseVisualStyleBackColor = true;
            OKbutton.Click += OKbutton_Click;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(205, 299);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 8;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // selectPersonRadioButton
            // 
            selectPersonRadioButton.AutoSize = true;
            selectPersonRadioButton.Location = new System.Drawing.Point(86, 256);
            selectPersonRadioButton.Name = "selectPersonRadioButton";
            selectPersonRadioButton.Size = new System.Drawing.Size(200, 17);
            selectPersonRadioButton.TabIndex = 6;
            selectPersonRadioButton.TabStop = true;
            selectPersonRadioButton.Text = "Select an existing AB Pe&rson contact";
            selectPersonRadioButton.UseVisualStyleBackColor = true;
            // 
            // selectCompanyRadioButton
            // 
            selectCompanyRadioButton.AutoSize = true;
            selectCompanyRadioButton.Location = new System.Drawing.Point(86, 233);
            selectCompanyRadioButton.Name = "selectCompanyRadioButton";
            selectCompanyRadioButton.Size = new System.Drawing.Size(211, 17);
            selectCompanyRadioButton.TabIndex = 5;
            selectCompanyRadioButton.TabStop = true;
            selectCompanyRadioButton.Text = "Select an existing AB Co&mpany contact";
            selectCompanyRadioButton.UseVisualStyleBackColor = true;
            // 
            // noABLinkRadioButton
            // 
            noABLinkRadioButton.AutoSize = true;
            noABLinkRadioButton.Location = new System.Drawing.Point(86, 164);
            noABLinkRadioButton.Name = "noABLinkRadioButton";
            noABLinkRadioButton.Size = new System.Drawing.Size(205, 17);
            noABLinkRadioButton.TabIndex = 2;
            noABLinkRadioButton.TabStop = true;
            noABLinkRadioButton.Text = "Create a one-&time DIALOG_SUBJECT";
            noABLinkRadioButton.UseVisualStyleBackColor = true;
            // 
            // labelUseCase
            // 
            labelUseCase.Location = new System.Drawing.Point(12, 17);
            labelUseCase.Name = "labelUseCase";
            labelUseCase.Size = new System.Drawing.Size(397, 30);
            labelUseCase.TabIndex = 9;
            labelUseCase.Text = "You have entered a DIALOG_SUBJECT that does not match an existing contact.";
            // 
            // labelOneTimeParagraph2
            // 
            labelOneTimeParagraph2.Location = new System.Drawing.Point(12, 88);
            labelOneTimeParagraph2.Name = "labelOneTimeParagraph2";
            labelOneTimeParagraph2.Size = new System.Drawing.Size(397, 34);
            labelOneTimeParagraph2.TabIndex = 10;
            labelOneTimeParagraph2.Text = "A one-time DIALOG_SUBJECT does not have a relationship to an Address Book contac"
                + "t.";
            // 
            // ABCreateOrLinkContactForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(421, 341);
            Controls.Add(labelOneTimeParagraph2);
            Controls.Add(labelUseCase);
            Controls.Add(noABLinkRadioButton);
            Controls.Add(selectCompanyRadioButton);
            Controls.Add(selectPersonRadioButton);
            Controls.Add(cancelButton);
            Controls.Add(OKbutton);
            Controls.Add(personRadioButton);
            Controls.Add(companyRadioButton);
            Controls.Add(labelForThisSubject);
            Controls.Add(labelIntroParagraph1);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(365, 100);
            Name = "ABCreateOrLinkContactForm";
            ShowIcon = false;
            Text = "DIALOG_SUBJECT Relationship to an Address Book Contact";
            Load += ABCreateOrLinkContactForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelIntroParagraph1;
        private System.Windows.Forms.Label labelForThisSubject;
        private System.Windows.Forms.RadioButton companyRadioButton;
        private System.Windows.Forms.RadioButton personRadioButton;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton selectPersonRadioButton;
        private System.Windows.Forms.RadioButton selectCompanyRadioButton;
        private System.Windows.Forms.RadioButton noABLinkRadioButton;
        private System.Windows.Forms.Label labelUseCase;
        private System.Windows.Forms.Label labelOneTimeParagraph2;
    }
}

/*
 * Shows a fixed-size dialog with the product name and the assembly's version number, which its OK
 * button or Enter closes.
 */
using System.Windows.Forms;

namespace PDFExamples
{
    public class About : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_labelProduct;
        private System.Windows.Forms.Button m_buttonOK;

        public About()
        {
            InitializeComponent();

            m_labelProduct.Text = Application.ProductName + "\nVersion " + typeof(About).Assembly.GetName().Version;
        }

        private void InitializeComponent()
        {
            this.m_labelProduct = new System.Windows.Forms.Label();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_labelProduct
            // 
            this.m_labelProduct.Location = new System.Drawing.Point(12, 12);
            this.m_labelProduct.Name = "m_labelProduct";
            this.m_labelProduct.Size = new System.Drawing.Size(260, 40);
            this.m_labelProduct.TabIndex = 0;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(197, 60);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 1;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // About
            // 
            this.AcceptButton = this.m_buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 95);
            this.Controls.Add(this.m_labelProduct);
            this.Controls.Add(this.m_buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About PDFExamples";
            this.ResumeLayout(false);
        }
    }
}

///////////////////////////////////////////////////////////////
/// progBar di vallidazione
///////////////////////////////////////////////////////////////
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EMens
{
  /// <summary>
  /// A topmost, centred window whose bar ValidaXmlDoc advances by Step 1 for each node it reads.
  /// </summary>
  public class clsFormProBar : System.Windows.Forms.Form
  {
    public  System.Windows.Forms.ProgressBar progressBar1;
    private System.ComponentModel.Container components = null;

    public clsFormProBar()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only when disposing is true. The base cleanup always runs.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.SuspendLayout();
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(14, 27);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(390, 14);
      this.progressBar1.Step = 1;
      this.progressBar1.TabIndex = 0;
      // 
      // clsFormProBar
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(416, 73);
      this.Controls.Add(this.progressBar1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "clsFormProBar";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Validazione documento xml";
      this.TopMost = true;
      this.ResumeLayout(false);

    }
    #endregion

  }
}

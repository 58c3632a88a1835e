/*
 * A WinForms control for setting an analog response with four track bars: two horizontal ones fix
 * the near and far range positions, and two vertical ones fix the output level at each end. Each
 * scroll keeps near below far and then repaints the graph. Painting draws a grid, the two range
 * bars and the output curve, then refreshes the disabled read-only text boxes. The ma/Volts radio
 * buttons choose the full-scale output used by those readouts. On load the range bars are widened
 * and the radio handler forces the first paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TrayProgrammer.Controls
{
    /// <summary>
    /// Summary description for UCAnalog.
    /// </summary>
    internal class UCAnalog : ucBase
    {
        private TrackBar trackBarRelease;
        private TrackBar trackBarOperate;
        /// <summary>
        /// Becomes the Maximum of both range bars at load, replacing the designer's 152, and is the
        /// graph's x extent in track-bar units.
        /// </summary>
        int m_MaxRange = 236;
        /// <summary>
        /// Full-scale output for the readouts: 20 when ma is checked, 10 when Volts is checked.
        /// </summary>
        int m_MaxControl = 20;
        private TrackBar trackBarOperateRate;
        private TrackBar trackBarReleaseRate;
        private PictureBox pictureBoxGraph;
        private Label label1;
        private Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private TextBox textBoxNear;
        private TextBox textBoxFar;
        private RadioButton radioButtonMA;
        private RadioButton radioButtonV;
        private TextBox textBoxNearControl;
        private TextBox textBoxFarControl;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private System.ComponentModel.IContainer components;


        private Pen m_blackPen = new Pen(Color.Black);
        private Pen m_bluePen = new Pen(Color.Blue);
        private Pen m_redPen = new Pen(Color.Red,2);
        private Pen m_greenPen = new Pen(Color.Green,2);
        SolidBrush m_whiteBrush =  new SolidBrush(Color.White);
        SolidBrush m_textBrush = new SolidBrush(Color.Black);

        public UCAnalog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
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

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pictureBoxGraph = new System.Windows.Forms.PictureBox();
            this.trackBarRelease = new System.Windows.Forms.TrackBar();
            this.trackBarOperate = new System.Windows.Forms.TrackBar();
            this.trackBarOperateRate = new System.Windows.Forms.TrackBar();
            this.trackBarReleaseRate = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxNear = new System.Windows.Forms.TextBox();
            this.textBoxFar = new System.Windows.Forms.TextBox();
            this.radioButtonMA = new System.Windows.Forms.RadioButton();
            this.radioButtonV = new System.Windows.Forms.RadioButton();
            this.textBoxNearControl = new System.Windows.Forms.TextBox();
            this.textBoxFarControl = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRelease)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOperate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOperateRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReleaseRate)).BeginInit();
            this.SuspendLayout();
            // 
            // m_BasePanelData
            // 
            this.m_BasePanelData.Name = "m_BasePanelData";
            this.m_BasePanelData.Size = new System.Drawing.Size(296, 216);
            // 
            // UCChannel1
            // 
            this.UCChannel1.Location = new System.Drawing.Point(236, 16);
            this.UCChannel1.Name = "UCChannel1";
            // 
            // numericUpDownTeachStep
            // 
            this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
            // 
            // groupBoxBase
            // 
            this.groupBoxBase.Controls.Add(this.label5);
            this.groupBoxBase.Controls.Add(this.label6);
            this.groupBoxBase.Controls.Add(this.label4);
            this.groupBoxBase.Controls.Add(this.label3);
            this.groupBoxBase.Controls.Add(this.textBoxFarControl);
            this.groupBoxBase.Controls.Add(this.textBoxNearControl);
            this.groupBoxBase.Controls.Add(this.pictureBoxGraph);
            this.groupBoxBase.Controls.Add(this.trackBarReleaseRate);
            this.groupBoxBase.Controls.Add(this.radioButtonV);
            this.groupBoxBase.Controls.Add(this.radioButtonMA);
            this.groupBoxBase.Controls.Add(this.textBoxFar);
            this.groupBoxBase.Controls.Add(this.textBoxNear);
            this.groupBoxBase.Controls.Add(this.label2);
            this.groupBoxBase.Controls.Add(this.label1);
            this.groupBoxBase.Controls.Add(this.trackBarOperateRate);
            this.groupBoxBase.Controls.Add(this.trackBarRelease);
            this.groupBoxBase.Controls.Add(this.trackBarOperate);
            this.groupBoxBase.Name = "groupBoxBase";
            this.groupBoxBase.Size = new System.Drawing.Size(296, 216);
            this.groupBoxBase.Controls.SetChildIndex(this.trackBarOperate, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.trackBarRelease, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.trackBarOperateRate, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label2, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.textBoxNear, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.textBoxFar, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.radioButtonMA, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.radioButtonV, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.trackBarReleaseRate, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.pictureBoxGraph, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.textBoxNearControl, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.textBoxFarControl, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label3, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label4, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label6, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label5, 0);
            // 
            // pictureBoxGraph
            // 
            this.pictureBoxGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxGraph.Location = new System.Drawing.Point(39, 56);
            this.pictureBoxGraph.Name = "pictureBoxGraph";
            this.pictureBoxGraph.Size = new System.Drawing.Size(168, 80);
            this.pictureBoxGraph.TabIndex = 1;
            this.pictureBoxGraph.TabStop = false;
            this.pictureBoxGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBoxGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // trackBarRelease
            // 
            this.trackBarRelease.AutoSize = false;
            this.trackBarRelease.Location = new System.Drawing.Point(26, 131);
            this.trackBarRelease.Maximum = 152;
            this.trackBarRelease.Name = "trackBarRelease";
            this.trackBarRelease.Size = new System.Drawing.Size(194, 33);
            this.trackBarRelease.TabIndex = 1;
            this.trackBarRelease.TickFrequency = 5;
            this.trackBarRelease.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarRelease.Value = 75;
            this.trackBarRelease.Scroll += new System.EventHandler(this.TrackBar_Scroll);
            // 
            // trackBarOperate
            // 
            this.trackBarOperate.AutoSize = false;
            this.trackBarOperate.Location = new System.Drawing.Point(26, 28);
            this.trackBarOperate.Maximum = 152;
            this.trackBarOperate.Name = "trackBarOperate";
            this.trackBarOperate.Size = new System.Drawing.Size(194, 32);
            this.trackBarOperate.TabIndex = 0;
            this.trackBarOperate.TickFrequency = 5;
            this.trackBarOperate.Value = 25;
            this.trackBarOperate.Scroll += new System.EventHandler(this.TrackBar_Scroll);
            // 
            // trackBarOperateRate
            // 
            this.trackBarOperateRate.AutoSize = false;
            this.trackBarOperateRate.LargeChange = 50;
            this.trackBarOperateRate.Location = new System.Drawing.Point(8, 44);
            this.trackBarOperateRate.Maximum = 4095;
            this.trackBarOperateRate.Name = "trackBarOperateRate";
            this.trackBarOperateRate.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarOperateRate.Size = new System.Drawing.Size(27, 104);
            this.trackBarOperateRate.TabIndex = 2;
            this.trackBarOperateRate.TickFrequency = 200;
            this.toolTip1.SetToolTip(this.trackBarOperateRate, "Near Voltage/Current");
            this.trackBarOperateRate.Value = 1500;
            this.trackBarOperateRate.Scroll += new System.EventHandler(this.TrackBar_Scroll);
            // 
            // trackBarReleaseRate
            // 
            this.trackBarReleaseRate.AutoSize = false;
            this.trackBarReleaseRate.LargeChange = 50;
            this.trackBarReleaseRate.Location = new System.Drawing.Point(201, 43);
            this.trackBarReleaseRate.Maximum = 4095;
            this.trackBarReleaseRate.Name = "trackBarReleaseRate";
            this.trackBarReleaseRate.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarReleaseRate.Size = new System.Drawing.Size(32, 106);
            this.trackBarReleaseRate.TabIndex = 3;
            this.trackBarReleaseRate.TickFrequency = 200;
            this.trackBarReleaseRate.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.toolTip1.SetToolTip(this.trackBarReleaseRate, "Far Voltage/Current");
            this.trackBarReleaseRate.Value = 2050;
            this.trackBarReleaseRate.Scroll += new System.EventHandler(this.TrackBar_Scroll);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(95, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Near Range";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(95, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Far Range";
            // 
            // textBoxNear
            // 
            this.textBoxNear.Enabled = false;
            this.textBoxNear.Location = new System.Drawing.Point(39, 168);
            this.textBoxNear.Name = "textBoxNear";
            this.textBoxNear.Size = new System.Drawing.Size(40, 21);
            this.textBoxNear.TabIndex = 9;
            this.textBoxNear.Text = "";
            this.textBoxNear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxFar
            // 
            this.textBoxFar.Enabled = false;
            this.textBoxFar.Location = new System.Drawing.Point(39, 192);
            this.textBoxFar.Name = "textBoxFar";
            this.textBoxFar.Size = new System.Drawing.Size(40, 21);
            this.textBoxFar.TabIndex = 10;
            this.textBoxFar.Text = "";
            this.textBoxFar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radioButtonMA
            // 
            this.radioButtonMA.Checked = true;
            this.radioButtonMA.Location = new System.Drawing.Point(240, 126);
            this.radioButtonMA.Name = "radioButtonMA";
            this.radioButtonMA.Size = new System.Drawing.Size(40, 24);
            this.radioButtonMA.TabIndex = 11;
            this.radioButtonMA.TabStop = true;
            this.radioButtonMA.Text = "ma";
            this.radioButtonMA.Click += new System.EventHandler(this.RadioButton_Click);
            // 
            // radioButtonV
            // 
            this.radioButtonV.Location = new System.Drawing.Point(240, 144);
            this.radioButtonV.Name = "radioButtonV";
            this.radioButtonV.Size = new System.Drawing.Size(48, 24);
            this.radioButtonV.TabIndex = 12;
            this.radioButtonV.Text = "Volts";
            this.radioButtonV.Click += new System.EventHandler(this.RadioButton_Click);
            // 
            // textBoxNearControl
            // 
            this.textBoxNearControl.Enabled = false;
            this.textBoxNearControl.Location = new System.Drawing.Point(240, 168);
            this.textBoxNearControl.Name = "textBoxNearControl";
            this.textBoxNearControl.Size = new System.Drawing.Size(40, 21);
            this.textBoxNearControl.TabIndex = 13;
            this.textBoxNearControl.Text = "";
            this.textBoxNearControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxFarControl
            // 
            this.textBoxFarControl.Enabled = false;
            this.textBoxFarControl.Location = new System.Drawing.Point(240, 192);
            this.textBoxFarControl.Name = "textBoxFarControl";
            this.textBoxFarControl.Size = new System.Drawing.Size(40, 21);
            this.textBoxFarControl.TabIndex = 14;
            this.textBoxFarControl.Text = "";
            this.textBoxFarControl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 172);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "Near";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 197);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = "Far";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(208, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 16);
            this.label5.TabIndex = 18;
            this.label5.Text = "Far";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(208, 173);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "Near";
            // 
            // UCAnalog
            // 
            this.Name = "UCAnalog";
            this.Size = new System.Drawing.Size(288, 224);
            this.Load += new System.EventHandler(this.UCAnalog_Load);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRelease)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOperate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOperateRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReleaseRate)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {           
        }

        /// <summary>
        /// Runs once the control loads; the designer-time limits and disabled states are overridden
        /// here.
        /// </summary>
        private void UCAnalog_Load(object sender, System.EventArgs e)
        {
            // Enable all child controls
            foreach (Control cc in this.Controls)
            {
                // Reaches only direct children and their own children; deeper controls keep their
                // designer Enabled state.
                cc.Enabled = true;
                foreach (Control ccc in cc.Controls)
                {
                    ccc.Enabled = true;
                }
            }
            trackBarRelease.Maximum = m_MaxRange;
            trackBarOperate.Maximum = m_MaxRange;
            // Called with nulls to set m_MaxControl from the current check state and trigger the
            // first paint, which fills the readouts.
            RadioButton_Click(null, null);
        }

        private void TrackBar_Scroll(object sender, System.EventArgs e)
        {
            // Far is raised to near first, then near is pushed one below far. For near 80 and far
            // 70, far becomes 80 and then near becomes 79. If near is 0 or 1 and equal to far,
            // both stay equal.
            if(trackBarOperate.Value > trackBarRelease.Value)
                trackBarRelease.Value = trackBarOperate.Value;
            if (trackBarRelease.Value <= trackBarOperate.Value && trackBarOperate.Value > 1)
                trackBarOperate.Value = trackBarRelease.Value-1;
            
            pictureBoxGraph.Refresh();          
        }

        private void UIUpdate()
        {
            // Range readouts show the position divided by 10, so 236 shows "23.6".
            textBoxFar.Text = String.Format("{0:f1}", Convert.ToDecimal(trackBarRelease.Value) / 10);
            textBoxNear.Text = String.Format("{0:f1}", Convert.ToDecimal(trackBarOperate.Value) / 10);
            
            // Level as a fraction of 4095 times full scale. For the default far value 2050 in ma
            // mode, 2050/4095*20 shows "10.01".
            decimal vRelease = m_MaxControl * ((Decimal)trackBarReleaseRate.Value / (Decimal)trackBarReleaseRate.Maximum);
            textBoxFarControl.Text =  String.Format("{0:f2}", vRelease);
            
            vRelease = m_MaxControl * ((Decimal)trackBarOperateRate.Value / (Decimal)trackBarOperateRate.Maximum);
            textBoxNearControl.Text = String.Format("{0:f2}", vRelease);
        }


        /// <summary>
        /// Paint order matters: the background is filled before the scale transform, and the
        /// readouts are updated last so they match what was drawn.
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            float leftpos = 0;
            float toppos = 0;
            float width = pictureBoxGraph.Width;
            float height = pictureBoxGraph.Height;

            // Paint White Background
            e.Graphics.FillRectangle(m_whiteBrush, 0, 0, width, height);

            // Calc Control Values
            int sizeX = pictureBoxGraph.Width;
            int sizeY = pictureBoxGraph.Height;
            float operateValue = trackBarOperate.Value;
            float releaseValue = trackBarRelease.Value;
            // Converts a level to a pixel y with the maximum at the top. For height 80 and value
            // 1500, 80*2595/4095 gives about 50.7.
            float operateRateValue = (float) (sizeY * ((decimal)(trackBarOperateRate.Maximum - trackBarOperateRate.Value) / (decimal)trackBarOperateRate.Maximum));
            float releaseRateValue = (float) (sizeY * ((decimal)(trackBarReleaseRate.Maximum - trackBarReleaseRate.Value) / (decimal)trackBarReleaseRate.Maximum));
            float xScale = (float)pictureBoxGraph.Width / (float)(m_MaxRange);
            float yScale = (float)pictureBoxGraph.Height / (float)(m_MaxControl);

            // Adjust graph size
            e.Graphics.ScaleTransform(xScale, 0.96F);

            //  Calc Grid size
            int gridSizeY = (sizeY <= 256) ? 10 : 100;

            //  Draw the Horizontal Grid Information
            int loopY = gridSizeY;
            while (loopY < toppos + sizeY)
            {
                // Since height equals sizeY, this is height minus loopY; an 80-pixel box gets
                // lines at 70, 60, and so on down to 10.
                float tempY = toppos + height - (loopY * height / sizeY);
                e.Graphics.DrawLine(m_blackPen, leftpos, tempY, leftpos + m_MaxRange, tempY);  
                loopY += gridSizeY;
            }

            // Draw Control Values
            // Near Bar
            e.Graphics.DrawLine(m_bluePen, operateValue,0,operateValue,pictureBoxGraph.Height);
            // Far Bar
            e.Graphics.DrawLine(m_bluePen, releaseValue, 0, releaseValue, pictureBoxGraph.Height);
            // Operate Rate
            e.Graphics.DrawLine(m_greenPen, 0, operateRateValue, operateValue, operateRateValue);
            // Control Line
            e.Graphics.DrawLine(m_redPen, operateValue, operateRateValue, releaseValue, releaseRateValue);
            // Release Rate
            e.Graphics.DrawLine(m_greenPen, releaseValue, releaseRateValue, m_MaxRange, releaseRateValue);

            //Display  Graph Values
            UIUpdate();
        }

        private void RadioButton_Click(object sender, System.EventArgs e)
        {
            // If neither button is checked, m_MaxControl keeps its previous value.
            if (radioButtonMA.Checked)
                m_MaxControl = 20;
            else if (radioButtonV.Checked)
                m_MaxControl = 10;

            // Repainting also calls UIUpdate, so the level readouts switch to the new full scale
            // at once.
            pictureBoxGraph.Refresh();

        }

    }
}

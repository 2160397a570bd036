/*
 * A Windows Forms form whose two buttons drive a tab-bar control, ctl. Ejecutar rebuilds the bar
 * with three buttons and routes the bar's click event to a message box. Cancelar empties the bar.
 * InitializeComponent creates, lays out and wires every control, so it must run before either
 * handler can use ctl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using tellaNo;
using Umbrae.Windows.Forms;

public sealed class MainForm2 : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    ///<summary>Constructor de la clase que inicializa todos los componentes del formulario</summary>
    public MainForm2()
	{
		// This creates ctl and attaches both button Click handlers; without it the handlers would
		// dereference a null ctl.
		InitializeComponent();
	}
	///<summary>Método que establece los botones que irán en la barra Outlook y sus funciones</summary>
	private void btnEjecutar_Click(object sender, EventArgs e)
	{
		// Removing before adding keeps exactly one subscription however often Ejecutar is clicked;
		// removing a handler that was never attached does nothing.
		this.ctl.Event_ButtonClick -= new OutlookTab_ButtonClick_EventHandler(ShowButtonMessage);
		this.ctl.Event_ButtonClick += new OutlookTab_ButtonClick_EventHandler(ShowButtonMessage);

		// Clearing first stops repeated clicks from stacking duplicate buttons on the bar.
		this.ctl.Form_Clear();
		this.ctl.Form_AddButton("Conectar", false);
		this.ctl.Form_AddButton("Conexiones", true);
		this.ctl.Form_AddButton("Filtrar", false);
	}
	///<summary>Método que limpia los botones de la barra Outlook</summary>
	private void btnCancelar_Click(object sender, EventArgs e)
	{
		this.ctl.Form_Clear();
	}
    ///<summary>Método que muestra los mensajes al hacer clic sobre los botones de la barra Outlook</summary>
    ///<param name="botonPulsado">Parametro.</param>
	protected void ShowButtonMessage(int botonPulsado)
	{
			// The control passes in the number of the button that was clicked, and it is appended
			// to the message text.
			MessageBox.Show("Has hecho clic sobre el botón #" + botonPulsado);
	}
	///<summary>Método que libera todos los recursos del formulario</summary>
    protected override void Dispose(bool disposing)
	{
    	// Managed components are released only on an explicit Dispose call, not on the finalizer
    	// path; the base call runs in both cases.
    	if (disposing && (components != null))
		{
       		components.Dispose();
		}
    	base.Dispose(disposing);
	}
    ///<summary>Método que inicializa los componentes, los enlaza y configura sus dimensiones</summary>
    private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));

		this.btnEjecutar = new System.Windows.Forms.Button();
		this.btnCancelar = new System.Windows.Forms.Button();
		this.ctl = new tellaNo.ctlOutlookTab();
		this.TabPacientes = new System.Windows.Forms.TabControl();
		this.TabPacientesMod = new System.Windows.Forms.TabPage();
		this.lbExamenID = new System.Windows.Forms.TextBox();
		this.TabPacientesQuery = new System.Windows.Forms.TabPage();
		this.picBoxInfo = new System.Windows.Forms.PictureBox();
		this.gbDatos = new System.Windows.Forms.GroupBox();
		this.lbLabelSIP = new System.Windows.Forms.Label();
		this.lbLabelSocial = new System.Windows.Forms.Label();
		this.lbLabelExamen = new System.Windows.Forms.Label();
		this.cbTablaD = new Umbrae.Windows.Forms.DateTimeSlicker();
		this.cbTablaC = new Umbrae.Windows.Forms.DateTimeSlicker();
		this.BarraImagenes = new System.Windows.Forms.GroupBox();
		this.btnSiguiente = new System.Windows.Forms.PictureBox();
		this.cbImg = new System.Windows.Forms.ComboBox();
		this.lbLabelImg = new System.Windows.Forms.Label();
		this.btnAnterior = new System.Windows.Forms.PictureBox();
		this.dtpHasta = new Umbrae.Windows.Forms.DateTimeSlicker();
		this.dtpDesde = new Umbrae.Windows.Forms.DateTimeSlicker();
		this.TabPacientes.SuspendLayout();
		this.TabPacientesMod.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.picBoxInfo)).BeginInit();
		this.gbDatos.SuspendLayout();
		this.BarraImagenes.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.btnSiguiente)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.btnAnterior)).BeginInit();
		this.SuspendLayout();
		this.btnEjecutar.Location = new System.Drawing.Point(21, 85);
		this.btnEjecutar.Name = "btnEjecutar";
		this.btnEjecutar.Size = new System.Drawing.Size(75, 23);
		this.btnEjecutar.TabIndex = 1;
		this.btnEjecutar.Text = "Ejecutar";
		this.btnEjecutar.UseVisualStyleBackColor = true;
		this.btnEjecutar.Click += new System.EventHandler(this.btnEjecutar_Click);
		this.btnCancelar.Location = new System.Drawing.Point(129, 85);
		this.btnCancelar.Name = "btnCancelar";
		this.btnCancelar.Size = new System.Drawing.Size(75, 23);
		this.btnCancelar.TabIndex = 2;
		this.btnCancelar.Text = "Cancelar";
		this.btnCancelar.UseVisualStyleBackColor = true;
		this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
		this.ctl.Location = new System.Drawing.Point(0, -3);
		this.ctl.Name = "ctl";
		this.ctl.Size = new System.Drawing.Size(489, 24);
		this.ctl.TabIndex = 0;
		this.TabPacientes.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.TabPacientes.Controls.Add(this.TabPacientesMod);
		this.TabPacientes.Controls.Add(this.TabPacientesQuery);
		this.TabPacientes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.TabPacientes.Location = new System.Drawing.Point(236, 27);
		this.TabPacientes.Name = "TabPacientes";
		this.TabPacientes.SelectedIndex = 0;
		this.TabPacientes.Size = new System.Drawing.Size(642, 255);
		this.TabPacientes.TabIndex = 157;
		this.TabPacientesMod.BackColor = System.Drawing.SystemColors.Control;
		this.TabPacientesMod.Controls.Add(this.lbExamenID);
		this.TabPacientesMod.Location = new System.Drawing.Point(4, 25);
		this.TabPacientesMod.Name = "TabPacientesMod";
		this.TabPacientesMod.Padding = new System.Windows.Forms.Padding(3);
		this.TabPacientesMod.Size = new System.Drawing.Size(634, 226);
		this.TabPacientesMod.TabIndex = 0;
		this.TabPacientesMod.Text = "Modificaciones a registros";
		this.lbExamenID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbExamenID.Location = new System.Drawing.Point(180, 233);
		this.lbExamenID.MaxLength = 255;
		this.lbExamenID.Name = "lbExamenID";
		this.lbExamenID.Size = new System.Drawing.Size(100, 21);
		this.lbExamenID.TabIndex = 102;
		this.lbExamenID.WordWrap = false;
		this.TabPacientesQuery.BackColor = System.Drawing.SystemColors.Control;
		this.TabPacientesQuery.Location = new System.Drawing.Point(4, 25);
		this.TabPacientesQuery.Name = "TabPacientesQuery";
		this.TabPacientesQuery.Padding = new System.Windows.Forms.Padding(3);
		this.TabPacientesQuery.Size = new System.Drawing.Size(634, 226);
		this.TabPacientesQuery.TabIndex = 1;
		this.TabPacientesQuery.Text = "Filtros de pacientes";
		this.picBoxInfo.Image = ((System.Drawing.Image)(resources.GetObject("picBoxInfo.Image")));
		this.picBoxInfo.Location = new System.Drawing.Point(74, 168);
		this.picBoxInfo.Name = "picBoxInfo";
		this.picBoxInfo.Size = new System.Drawing.Size(22, 22);
		this.picBoxInfo.TabIndex = 167;
		this.picBoxInfo.TabStop = false;
		this.gbDatos.BackColor = System.Drawing.Color.Transparent;
		this.gbDatos.Controls.Add(this.lbLabelSIP);
		this.gbDatos.Controls.Add(this.lbLabelSocial);
		this.gbDatos.Controls.Add(this.lbLabelExamen);
		this.gbDatos.Controls.Add(this.cbTablaD);
		this.gbDatos.Controls.Add(this.cbTablaC);
		this.gbDatos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.gbDatos.Location = new System.Drawing.Point(21, 285);
		this.gbDatos.Name = "gbDatos";
		this.gbDatos.Size = new System.Drawing.Size(376, 60);
		this.gbDatos.TabIndex = 158;
		this.gbDatos.TabStop = false;
		this.gbDatos.Text = "Importación datos";
		this.lbLabelSIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbLabelSIP.Location = new System.Drawing.Point(174, 40);
		this.lbLabelSIP.Name = "lbLabelSIP";
		this.lbLabelSIP.Size = new System.Drawing.Size(47, 17);
		this.lbLabelSIP.TabIndex = 144;
		this.lbLabelSIP.Text = "lbSIP";
		this.lbLabelSocial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbLabelSocial.Location = new System.Drawing.Point(6, 37);
		this.lbLabelSocial.Name = "lbLabelSocial";
		this.lbLabelSocial.Size = new System.Drawing.Size(47, 17);
		this.lbLabelSocial.TabIndex = 143;
		this.lbLabelSocial.Text = "lbSocial";
		this.lbLabelExamen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbLabelExamen.Location = new System.Drawing.Point(6, 17);
		this.lbLabelExamen.Name = "lbLabelExamen";
		this.lbLabelExamen.Size = new System.Drawing.Size(47, 17);
		this.lbLabelExamen.TabIndex = 142;
		this.lbLabelExamen.Text = "lbExId";
		((System.Windows.Forms.Control)(this.cbTablaD)).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		((System.Windows.Forms.Control)(this.cbTablaD)).Location = new System.Drawing.Point(59, 40);
		((System.Windows.Forms.Control)(this.cbTablaD)).Name = "cbTablaD";
		((System.Windows.Forms.DateTimePicker)(this.cbTablaD)).ShowCheckBox = true;
		((System.Windows.Forms.Control)(this.cbTablaD)).Size = new System.Drawing.Size(100, 21);
		((System.Windows.Forms.Control)(this.cbTablaD)).TabIndex = 101;
		this.cbTablaD.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
		((System.Windows.Forms.Control)(this.cbTablaC)).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		((System.Windows.Forms.Control)(this.cbTablaC)).Location = new System.Drawing.Point(59, 13);
		((System.Windows.Forms.Control)(this.cbTablaC)).Name = "cbTablaC";
		((System.Windows.Forms.DateTimePicker)(this.cbTablaC)).ShowCheckBox = true;
		((System.Windows.Forms.Control)(this.cbTablaC)).Size = new System.Drawing.Size(100, 21);
		((System.Windows.Forms.Control)(this.cbTablaC)).TabIndex = 100;
		this.cbTablaC.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
		this.BarraImagenes.Controls.Add(this.btnSiguiente);
		this.BarraImagenes.Controls.Add(this.cbImg);
		this.BarraImagenes.Controls.Add(this.lbLabelImg);
		this.BarraImagenes.Controls.Add(this.btnAnterior);
		this.BarraImagenes.Controls.Add(this.dtpHasta);
		this.BarraImagenes.Controls.Add(this.dtpDesde);
		this.BarraImagenes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.BarraImagenes.Location = new System.Drawing.Point(66, 377);
		this.BarraImagenes.Name = "BarraImagenes";
		this.BarraImagenes.Size = new System.Drawing.Size(484, 34);
		this.BarraImagenes.TabIndex = 160;
		this.BarraImagenes.TabStop = false;
		this.btnSiguiente.Image = ((System.Drawing.Image)(resources.GetObject("btnSiguiente.Image")));
		this.btnSiguiente.Location = new System.Drawing.Point(300, 10);
		this.btnSiguiente.Name = "btnSiguiente";
		this.btnSiguiente.Size = new System.Drawing.Size(22, 22);
		this.btnSiguiente.TabIndex = 168;
		this.btnSiguiente.TabStop = false;
		this.cbImg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbImg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cbImg.Location = new System.Drawing.Point(328, 10);
		this.cbImg.Name = "cbImg";
		this.cbImg.Size = new System.Drawing.Size(150, 22);
		this.cbImg.TabIndex = 167;
		this.lbLabelImg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbLabelImg.Location = new System.Drawing.Point(148, 12);
		this.lbLabelImg.Name = "lbLabelImg";
		this.lbLabelImg.Size = new System.Drawing.Size(24, 17);
		this.lbLabelImg.TabIndex = 143;
		this.lbLabelImg.Text = "Examenes previos";
		this.btnAnterior.Image = ((System.Drawing.Image)(resources.GetObject("btnAnterior.Image")));
		this.btnAnterior.Location = new System.Drawing.Point(4, 10);
		this.btnAnterior.Name = "btnAnterior";
		this.btnAnterior.Size = new System.Drawing.Size(22, 22);
		this.btnAnterior.TabIndex = 166;
		this.btnAnterior.TabStop = false;
		((System.Windows.Forms.Control)(this.dtpHasta)).Location = new System.Drawing.Point(170, 10);
		((System.Windows.Forms.Control)(this.dtpHasta)).Name = "dtpHasta";
		((System.Windows.Forms.DateTimePicker)(this.dtpHasta)).ShowCheckBox = true;
		((System.Windows.Forms.Control)(this.dtpHasta)).Size = new System.Drawing.Size(113, 21);
		((System.Windows.Forms.Control)(this.dtpHasta)).TabIndex = 1;
		this.dtpHasta.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
		((System.Windows.Forms.Control)(this.dtpDesde)).Location = new System.Drawing.Point(30, 10);
		((System.Windows.Forms.Control)(this.dtpDesde)).Name = "dtpDesde";
		((System.Windows.Forms.DateTimePicker)(this.dtpDesde)).ShowCheckBox = true;
		((System.Windows.Forms.Control)(this.dtpDesde)).Size = new System.Drawing.Size(113, 21);
		((System.Windows.Forms.Control)(this.dtpDesde)).TabIndex = 0;
		this.dtpDesde.Value = new System.DateTime(2009, 5, 7, 16, 10, 4, 328);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.CadetBlue;
		this.ClientSize = new System.Drawing.Size(669, 465);
		this.Controls.Add(this.BarraImagenes);
		this.Controls.Add(this.picBoxInfo);
		this.Controls.Add(this.gbDatos);
		this.Controls.Add(this.TabPacientes);
		this.Controls.Add(this.btnCancelar);
		this.Controls.Add(this.btnEjecutar);
		this.Controls.Add(this.ctl);
		this.Name = "MainForm2";
		this.Text = "MainForm2";
		this.TabPacientes.ResumeLayout(false);
		this.TabPacientesMod.ResumeLayout(false);
		this.TabPacientesMod.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.picBoxInfo)).EndInit();
		this.gbDatos.ResumeLayout(false);
		this.BarraImagenes.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.btnSiguiente)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.btnAnterior)).EndInit();
		this.ResumeLayout(false);

	}

	private tellaNo.ctlOutlookTab ctl;
	private System.Windows.Forms.Button btnEjecutar;
	private System.Windows.Forms.Button btnCancelar;
	private System.Windows.Forms.TabControl TabPacientes;
	private System.Windows.Forms.TabPage TabPacientesMod;
	private System.Windows.Forms.TabPage TabPacientesQuery;
	private System.Windows.Forms.GroupBox gbDatos;
	private System.Windows.Forms.TextBox lbExamenID;
	private System.Windows.Forms.Label lbLabelSIP;
	private System.Windows.Forms.Label lbLabelSocial;
	private System.Windows.Forms.Label lbLabelExamen;
	private Umbrae.Windows.Forms.DateTimeSlicker cbTablaD;
	private Umbrae.Windows.Forms.DateTimeSlicker cbTablaC;
	private System.Windows.Forms.GroupBox BarraImagenes;
	private Umbrae.Windows.Forms.DateTimeSlicker dtpHasta;
	private System.Windows.Forms.Label lbLabelImg;
	private Umbrae.Windows.Forms.DateTimeSlicker dtpDesde;
	private System.Windows.Forms.PictureBox picBoxInfo;
	private System.Windows.Forms.PictureBox btnAnterior;
	private System.Windows.Forms.PictureBox btnSiguiente;
	private System.Windows.Forms.ComboBox cbImg;
}

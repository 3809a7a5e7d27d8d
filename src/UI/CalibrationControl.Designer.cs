namespace norraRia.easyMarker.UI
{
	partial class CalibrationControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationControl));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._cameraInitStatus = new System.Windows.Forms.Label();
			this._chooseCameraInterface = new System.Windows.Forms.Button();
			this._cameraInterfacesList = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this._cameraImage = new System.Windows.Forms.PictureBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this._licenseInfo = new System.Windows.Forms.Label();
			this._tabs = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._positionGroup = new System.Windows.Forms.GroupBox();
			this._cameraOrientation = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this._cameraZ = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._cameraOffsetY = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._cameraOffsetX = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this._calibrationGroup = new System.Windows.Forms.GroupBox();
			this._calibrate = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this._calibrationRaster = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this._calibrationState = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this._recognitionPrecision = new System.Windows.Forms.TrackBar();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this._distanceFromObjectY = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this._directionsTypeList = new System.Windows.Forms.ComboBox();
			this.label30 = new System.Windows.Forms.Label();
			this._markersForObject = new System.Windows.Forms.NumericUpDown();
			this.label25 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this._distanceFromObjectX = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this._diameterTolerance = new System.Windows.Forms.NumericUpDown();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this._markerSize = new System.Windows.Forms.NumericUpDown();
			this.label21 = new System.Windows.Forms.Label();
			this._markerTypeList = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this._showData = new System.Windows.Forms.CheckBox();
			this._showCircles = new System.Windows.Forms.CheckBox();
			this._showLines = new System.Windows.Forms.CheckBox();
			this._showProcessedImage = new System.Windows.Forms.CheckBox();
			this._showMarkers = new System.Windows.Forms.CheckBox();
			this.label26 = new System.Windows.Forms.Label();
			this._stopProcessing = new System.Windows.Forms.Button();
			this._processImage = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this._saveExposure = new System.Windows.Forms.Button();
			this._cameraExposure = new System.Windows.Forms.TrackBar();
			this.label27 = new System.Windows.Forms.Label();
			this._recognizerControls = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraImage)).BeginInit();
			this.panel5.SuspendLayout();
			this._tabs.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this._positionGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cameraOffsetY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cameraOffsetX)).BeginInit();
			this._calibrationGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._calibrationRaster)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._recognitionPrecision)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._distanceFromObjectY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._markersForObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._distanceFromObjectX)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._diameterTolerance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._markerSize)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraExposure)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._cameraImage, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel5, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this._tabs, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._cameraInitStatus);
			this.groupBox1.Controls.Add(this._chooseCameraInterface);
			this.groupBox1.Controls.Add(this._cameraInterfacesList);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _cameraInitStatus
			// 
			resources.ApplyResources(this._cameraInitStatus, "_cameraInitStatus");
			this._cameraInitStatus.Name = "_cameraInitStatus";
			// 
			// _chooseCameraInterface
			// 
			resources.ApplyResources(this._chooseCameraInterface, "_chooseCameraInterface");
			this._chooseCameraInterface.Name = "_chooseCameraInterface";
			this._chooseCameraInterface.UseVisualStyleBackColor = true;
			this._chooseCameraInterface.Click += new System.EventHandler(this._chooseCameraInterface_Click);
			// 
			// _cameraInterfacesList
			// 
			resources.ApplyResources(this._cameraInterfacesList, "_cameraInterfacesList");
			this._cameraInterfacesList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cameraInterfacesList.FormattingEnabled = true;
			this._cameraInterfacesList.Name = "_cameraInterfacesList";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _cameraImage
			// 
			resources.ApplyResources(this._cameraImage, "_cameraImage");
			this._cameraImage.Name = "_cameraImage";
			this.tableLayoutPanel1.SetRowSpan(this._cameraImage, 3);
			this._cameraImage.TabStop = false;
			// 
			// panel5
			// 
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Controls.Add(this._licenseInfo);
			this.panel5.Name = "panel5";
			// 
			// _licenseInfo
			// 
			resources.ApplyResources(this._licenseInfo, "_licenseInfo");
			this._licenseInfo.Name = "_licenseInfo";
			this._licenseInfo.DoubleClick += new System.EventHandler(this._licenseInfo_DoubleClick);
			// 
			// _tabs
			// 
			resources.ApplyResources(this._tabs, "_tabs");
			this._tabs.Controls.Add(this.tabPage1);
			this._tabs.Controls.Add(this.tabPage2);
			this._tabs.Controls.Add(this.tabPage3);
			this._tabs.Name = "_tabs";
			this._tabs.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Controls.Add(this.tableLayoutPanel3);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this._positionGroup, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this._calibrationGroup, 0, 1);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// _positionGroup
			// 
			resources.ApplyResources(this._positionGroup, "_positionGroup");
			this._positionGroup.Controls.Add(this._cameraOrientation);
			this._positionGroup.Controls.Add(this.label15);
			this._positionGroup.Controls.Add(this.label8);
			this._positionGroup.Controls.Add(this._cameraZ);
			this._positionGroup.Controls.Add(this.label2);
			this._positionGroup.Controls.Add(this.label5);
			this._positionGroup.Controls.Add(this._cameraOffsetY);
			this._positionGroup.Controls.Add(this.label6);
			this._positionGroup.Controls.Add(this.label4);
			this._positionGroup.Controls.Add(this._cameraOffsetX);
			this._positionGroup.Controls.Add(this.label3);
			this._positionGroup.Name = "_positionGroup";
			this._positionGroup.TabStop = false;
			// 
			// _cameraOrientation
			// 
			resources.ApplyResources(this._cameraOrientation, "_cameraOrientation");
			this._cameraOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cameraOrientation.FormattingEnabled = true;
			this._cameraOrientation.Name = "_cameraOrientation";
			this._cameraOrientation.SelectedIndexChanged += new System.EventHandler(this._cameraOrientation_SelectedIndexChanged);
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// _cameraZ
			// 
			resources.ApplyResources(this._cameraZ, "_cameraZ");
			this._cameraZ.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._cameraZ.Minimum = new decimal(new int[] {
			1000,
			0,
			0,
			-2147483648});
			this._cameraZ.Name = "_cameraZ";
			this._cameraZ.ValueChanged += new System.EventHandler(this._cameraZ_ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// _cameraOffsetY
			// 
			resources.ApplyResources(this._cameraOffsetY, "_cameraOffsetY");
			this._cameraOffsetY.DecimalPlaces = 3;
			this._cameraOffsetY.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._cameraOffsetY.Minimum = new decimal(new int[] {
			1000,
			0,
			0,
			-2147483648});
			this._cameraOffsetY.Name = "_cameraOffsetY";
			this._cameraOffsetY.ValueChanged += new System.EventHandler(this._cameraOffsetY_ValueChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _cameraOffsetX
			// 
			resources.ApplyResources(this._cameraOffsetX, "_cameraOffsetX");
			this._cameraOffsetX.DecimalPlaces = 3;
			this._cameraOffsetX.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._cameraOffsetX.Minimum = new decimal(new int[] {
			1000,
			0,
			0,
			-2147483648});
			this._cameraOffsetX.Name = "_cameraOffsetX";
			this._cameraOffsetX.ValueChanged += new System.EventHandler(this._cameraOffsetX_ValueChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _calibrationGroup
			// 
			resources.ApplyResources(this._calibrationGroup, "_calibrationGroup");
			this._calibrationGroup.Controls.Add(this._calibrate);
			this._calibrationGroup.Controls.Add(this.label10);
			this._calibrationGroup.Controls.Add(this._calibrationRaster);
			this._calibrationGroup.Controls.Add(this.label9);
			this._calibrationGroup.Controls.Add(this._calibrationState);
			this._calibrationGroup.Controls.Add(this.label7);
			this._calibrationGroup.Name = "_calibrationGroup";
			this._calibrationGroup.TabStop = false;
			// 
			// _calibrate
			// 
			resources.ApplyResources(this._calibrate, "_calibrate");
			this._calibrate.Name = "_calibrate";
			this._calibrate.UseVisualStyleBackColor = true;
			this._calibrate.Click += new System.EventHandler(this._calibrate_Click);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// _calibrationRaster
			// 
			resources.ApplyResources(this._calibrationRaster, "_calibrationRaster");
			this._calibrationRaster.Name = "_calibrationRaster";
			this._calibrationRaster.ValueChanged += new System.EventHandler(this._calibrationRaster_ValueChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// _calibrationState
			// 
			resources.ApplyResources(this._calibrationState, "_calibrationState");
			this._calibrationState.Name = "_calibrationState";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// tabPage2
			// 
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Controls.Add(this.tableLayoutPanel4);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.groupBox6, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.groupBox2, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.groupBox3, 0, 0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Controls.Add(this.panel4);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// panel4
			// 
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Controls.Add(this.label19);
			this.panel4.Controls.Add(this.label18);
			this.panel4.Controls.Add(this._recognitionPrecision);
			this.panel4.Name = "panel4";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// _recognitionPrecision
			// 
			resources.ApplyResources(this._recognitionPrecision, "_recognitionPrecision");
			this._recognitionPrecision.Name = "_recognitionPrecision";
			this._recognitionPrecision.Scroll += new System.EventHandler(this._recognitionPrecision_Scroll);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this._distanceFromObjectY);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this._directionsTypeList);
			this.groupBox2.Controls.Add(this.label30);
			this.groupBox2.Controls.Add(this._markersForObject);
			this.groupBox2.Controls.Add(this.label25);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this._distanceFromObjectX);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// _distanceFromObjectY
			// 
			resources.ApplyResources(this._distanceFromObjectY, "_distanceFromObjectY");
			this._distanceFromObjectY.DecimalPlaces = 4;
			this._distanceFromObjectY.Maximum = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this._distanceFromObjectY.Minimum = new decimal(new int[] {
			10000,
			0,
			0,
			-2147483648});
			this._distanceFromObjectY.Name = "_distanceFromObjectY";
			this._distanceFromObjectY.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this._distanceFromObjectY.ValueChanged += new System.EventHandler(this._distanceFromObjectY_ValueChanged);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// _directionsTypeList
			// 
			resources.ApplyResources(this._directionsTypeList, "_directionsTypeList");
			this._directionsTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._directionsTypeList.DropDownWidth = 150;
			this._directionsTypeList.FormattingEnabled = true;
			this._directionsTypeList.Name = "_directionsTypeList";
			this._directionsTypeList.SelectedIndexChanged += new System.EventHandler(this._directionsTypeList_SelectedIndexChanged);
			// 
			// label30
			// 
			resources.ApplyResources(this.label30, "label30");
			this.label30.Name = "label30";
			// 
			// _markersForObject
			// 
			resources.ApplyResources(this._markersForObject, "_markersForObject");
			this._markersForObject.Maximum = new decimal(new int[] {
			4,
			0,
			0,
			0});
			this._markersForObject.Minimum = new decimal(new int[] {
			3,
			0,
			0,
			0});
			this._markersForObject.Name = "_markersForObject";
			this._markersForObject.Value = new decimal(new int[] {
			4,
			0,
			0,
			0});
			this._markersForObject.ValueChanged += new System.EventHandler(this._markersForObject_ValueChanged);
			// 
			// label25
			// 
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// _distanceFromObjectX
			// 
			resources.ApplyResources(this._distanceFromObjectX, "_distanceFromObjectX");
			this._distanceFromObjectX.DecimalPlaces = 4;
			this._distanceFromObjectX.Maximum = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this._distanceFromObjectX.Minimum = new decimal(new int[] {
			10000,
			0,
			0,
			-2147483648});
			this._distanceFromObjectX.Name = "_distanceFromObjectX";
			this._distanceFromObjectX.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this._distanceFromObjectX.ValueChanged += new System.EventHandler(this._distanceFromObjectX_ValueChanged);
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this._diameterTolerance);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this._markerSize);
			this.groupBox3.Controls.Add(this.label21);
			this.groupBox3.Controls.Add(this._markerTypeList);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// label24
			// 
			resources.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			// 
			// _diameterTolerance
			// 
			resources.ApplyResources(this._diameterTolerance, "_diameterTolerance");
			this._diameterTolerance.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._diameterTolerance.Name = "_diameterTolerance";
			this._diameterTolerance.Value = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this._diameterTolerance.ValueChanged += new System.EventHandler(this._diameterTolerance_ValueChanged);
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			// 
			// _markerSize
			// 
			resources.ApplyResources(this._markerSize, "_markerSize");
			this._markerSize.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this._markerSize.Name = "_markerSize";
			this._markerSize.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this._markerSize.ValueChanged += new System.EventHandler(this._markerSize_ValueChanged);
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			// 
			// _markerTypeList
			// 
			resources.ApplyResources(this._markerTypeList, "_markerTypeList");
			this._markerTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._markerTypeList.FormattingEnabled = true;
			this._markerTypeList.Name = "_markerTypeList";
			this._markerTypeList.SelectedIndexChanged += new System.EventHandler(this._markerTypeList_SelectedIndexChanged);
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// tabPage3
			// 
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Controls.Add(this.tableLayoutPanel5);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
			this.tableLayoutPanel5.Controls.Add(this.groupBox4, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.groupBox5, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this._recognizerControls, 0, 3);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Controls.Add(this._showData);
			this.groupBox4.Controls.Add(this._showCircles);
			this.groupBox4.Controls.Add(this._showLines);
			this.groupBox4.Controls.Add(this._showProcessedImage);
			this.groupBox4.Controls.Add(this._showMarkers);
			this.groupBox4.Controls.Add(this.label26);
			this.groupBox4.Controls.Add(this._stopProcessing);
			this.groupBox4.Controls.Add(this._processImage);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// _showData
			// 
			resources.ApplyResources(this._showData, "_showData");
			this._showData.Name = "_showData";
			this._showData.UseVisualStyleBackColor = true;
			this._showData.CheckedChanged += new System.EventHandler(this._showData_CheckedChanged);
			// 
			// _showCircles
			// 
			resources.ApplyResources(this._showCircles, "_showCircles");
			this._showCircles.Name = "_showCircles";
			this._showCircles.UseVisualStyleBackColor = true;
			this._showCircles.CheckedChanged += new System.EventHandler(this._showCircles_CheckedChanged);
			// 
			// _showLines
			// 
			resources.ApplyResources(this._showLines, "_showLines");
			this._showLines.Name = "_showLines";
			this._showLines.UseVisualStyleBackColor = true;
			this._showLines.CheckedChanged += new System.EventHandler(this._showLines_CheckedChanged);
			// 
			// _showProcessedImage
			// 
			resources.ApplyResources(this._showProcessedImage, "_showProcessedImage");
			this._showProcessedImage.Name = "_showProcessedImage";
			this._showProcessedImage.UseVisualStyleBackColor = true;
			this._showProcessedImage.CheckedChanged += new System.EventHandler(this._showProcessedImage_CheckedChanged);
			// 
			// _showMarkers
			// 
			resources.ApplyResources(this._showMarkers, "_showMarkers");
			this._showMarkers.Name = "_showMarkers";
			this._showMarkers.UseVisualStyleBackColor = true;
			this._showMarkers.CheckedChanged += new System.EventHandler(this._showMarkers_CheckedChanged);
			// 
			// label26
			// 
			resources.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			// 
			// _stopProcessing
			// 
			resources.ApplyResources(this._stopProcessing, "_stopProcessing");
			this._stopProcessing.Name = "_stopProcessing";
			this._stopProcessing.UseVisualStyleBackColor = true;
			this._stopProcessing.Click += new System.EventHandler(this._stopProcessing_Click);
			// 
			// _processImage
			// 
			resources.ApplyResources(this._processImage, "_processImage");
			this._processImage.Name = "_processImage";
			this._processImage.UseVisualStyleBackColor = true;
			this._processImage.Click += new System.EventHandler(this._processImage_Click);
			// 
			// groupBox5
			// 
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Controls.Add(this.label29);
			this.groupBox5.Controls.Add(this.label28);
			this.groupBox5.Controls.Add(this._saveExposure);
			this.groupBox5.Controls.Add(this._cameraExposure);
			this.groupBox5.Controls.Add(this.label27);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// label29
			// 
			resources.ApplyResources(this.label29, "label29");
			this.label29.Name = "label29";
			// 
			// label28
			// 
			resources.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			// 
			// _saveExposure
			// 
			resources.ApplyResources(this._saveExposure, "_saveExposure");
			this._saveExposure.Name = "_saveExposure";
			this._saveExposure.UseVisualStyleBackColor = true;
			this._saveExposure.Click += new System.EventHandler(this._saveExposure_Click);
			// 
			// _cameraExposure
			// 
			resources.ApplyResources(this._cameraExposure, "_cameraExposure");
			this._cameraExposure.Name = "_cameraExposure";
			// 
			// label27
			// 
			resources.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			// 
			// _recognizerControls
			// 
			resources.ApplyResources(this._recognizerControls, "_recognizerControls");
			this._recognizerControls.Name = "_recognizerControls";
			// 
			// CalibrationControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CalibrationControl";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraImage)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this._tabs.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this._positionGroup.ResumeLayout(false);
			this._positionGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cameraOffsetY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cameraOffsetX)).EndInit();
			this._calibrationGroup.ResumeLayout(false);
			this._calibrationGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._calibrationRaster)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._recognitionPrecision)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._distanceFromObjectY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._markersForObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._distanceFromObjectX)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._diameterTolerance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._markerSize)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._cameraExposure)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.PictureBox _cameraImage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox _cameraInterfacesList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _chooseCameraInterface;
		private System.Windows.Forms.GroupBox _positionGroup;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown _cameraOffsetY;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown _cameraOffsetX;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox _calibrationGroup;
		private System.Windows.Forms.Button _calibrate;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.NumericUpDown _calibrationRaster;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label _calibrationState;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label _cameraInitStatus;
		private System.Windows.Forms.NumericUpDown _cameraZ;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox _cameraOrientation;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TabControl _tabs;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.NumericUpDown _distanceFromObjectX;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox _markerTypeList;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.NumericUpDown _markerSize;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.NumericUpDown _diameterTolerance;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label _licenseInfo;
		private System.Windows.Forms.NumericUpDown _markersForObject;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox _showCircles;
		private System.Windows.Forms.CheckBox _showLines;
		private System.Windows.Forms.CheckBox _showProcessedImage;
		private System.Windows.Forms.CheckBox _showMarkers;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Button _stopProcessing;
		private System.Windows.Forms.Button _processImage;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button _saveExposure;
		private System.Windows.Forms.TrackBar _cameraExposure;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.ComboBox _directionsTypeList;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.CheckBox _showData;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TrackBar _recognitionPrecision;
		private System.Windows.Forms.Panel _recognizerControls;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown _distanceFromObjectY;
		private System.Windows.Forms.Label label11;
	}
}

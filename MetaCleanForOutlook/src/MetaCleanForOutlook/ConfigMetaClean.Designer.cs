namespace MetaCleanForOutlook
{
    partial class ConfigMetaClean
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigMetaClean));
            this.tabControlPlantilla = new System.Windows.Forms.TabControl();
            this.tabPageMetadataTemplate = new System.Windows.Forms.TabPage();
            this.numericUpDownEditTime = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRevNumber = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRemovePrintedDate = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveModDate = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveCreationDate = new System.Windows.Forms.CheckBox();
            this.dateTimeLastPrintedDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimeModification = new System.Windows.Forms.DateTimePicker();
            this.dateTimeCreation = new System.Windows.Forms.DateTimePicker();
            this.labelLastPrintedDate = new System.Windows.Forms.Label();
            this.labelModificationDate = new System.Windows.Forms.Label();
            this.labelCreationDate = new System.Windows.Forms.Label();
            this.textBoxLastPrintedBy = new System.Windows.Forms.TextBox();
            this.labelLastPrintedBy = new System.Windows.Forms.Label();
            this.textBoxApplication = new System.Windows.Forms.TextBox();
            this.labelApplication = new System.Windows.Forms.Label();
            this.labelEditTime = new System.Windows.Forms.Label();
            this.textBoxManager = new System.Windows.Forms.TextBox();
            this.labelManager = new System.Windows.Forms.Label();
            this.textBoxTemplate = new System.Windows.Forms.TextBox();
            this.labelTemplate = new System.Windows.Forms.Label();
            this.textBoxCompany = new System.Windows.Forms.TextBox();
            this.labelCompany = new System.Windows.Forms.Label();
            this.textBoxContentType = new System.Windows.Forms.TextBox();
            this.labelContentType = new System.Windows.Forms.Label();
            this.textBoxLastModifiedBy = new System.Windows.Forms.TextBox();
            this.labelLastModifiedBy = new System.Windows.Forms.Label();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelRevNumber = new System.Windows.Forms.Label();
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.labelComments = new System.Windows.Forms.Label();
            this.textBoxCategory = new System.Windows.Forms.TextBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.textBoxProducer = new System.Windows.Forms.TextBox();
            this.labelProducer = new System.Windows.Forms.Label();
            this.textBoxCreator = new System.Windows.Forms.TextBox();
            this.labelCreator = new System.Windows.Forms.Label();
            this.textBoxKeywords = new System.Windows.Forms.TextBox();
            this.labelKeywords = new System.Windows.Forms.Label();
            this.textBoxAuthor = new System.Windows.Forms.TextBox();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonMetaCleanOFF = new System.Windows.Forms.RadioButton();
            this.radioButtonMetaCleanON = new System.Windows.Forms.RadioButton();
            this.groupBoxFileType = new System.Windows.Forms.GroupBox();
            this.checkBoxPdfSigned = new System.Windows.Forms.CheckBox();
            this.checkBoxZIP = new System.Windows.Forms.CheckBox();
            this.checkBoxMultimedia = new System.Windows.Forms.CheckBox();
            this.checkBoxOpenOffice = new System.Windows.Forms.CheckBox();
            this.checkBoxMicrosoftOffice = new System.Windows.Forms.CheckBox();
            this.checkBoxPDF = new System.Windows.Forms.CheckBox();
            this.groupBoxMetadataOptions = new System.Windows.Forms.GroupBox();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.radioButtonRemoveAll = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.inputKeyWordsAlert = new System.Windows.Forms.TextBox();
            this.labelSaveConfig = new System.Windows.Forms.Label();
            this.labelSalir = new System.Windows.Forms.Label();
            this.labelComprar = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxExcludedDomains = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControlPlantilla.SuspendLayout();
            this.tabPageMetadataTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEditTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRevNumber)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxFileType.SuspendLayout();
            this.groupBoxMetadataOptions.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.tabControlPlantilla, "tabControlPlantilla");
            this.tabControlPlantilla.Controls.Add(this.tabPageMetadataTemplate);
            this.tabControlPlantilla.Name = "tabControlPlantilla";
            this.tabControlPlantilla.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabControlPlantilla, resources.GetString("tabControlPlantilla.ToolTip"));

            resources.ApplyResources(this.tabPageMetadataTemplate, "tabPageMetadataTemplate");
            this.tabPageMetadataTemplate.Controls.Add(this.numericUpDownEditTime);
            this.tabPageMetadataTemplate.Controls.Add(this.numericUpDownRevNumber);
            this.tabPageMetadataTemplate.Controls.Add(this.checkBoxRemovePrintedDate);
            this.tabPageMetadataTemplate.Controls.Add(this.checkBoxRemoveModDate);
            this.tabPageMetadataTemplate.Controls.Add(this.checkBoxRemoveCreationDate);
            this.tabPageMetadataTemplate.Controls.Add(this.dateTimeLastPrintedDate);
            this.tabPageMetadataTemplate.Controls.Add(this.dateTimeModification);
            this.tabPageMetadataTemplate.Controls.Add(this.dateTimeCreation);
            this.tabPageMetadataTemplate.Controls.Add(this.labelLastPrintedDate);
            this.tabPageMetadataTemplate.Controls.Add(this.labelModificationDate);
            this.tabPageMetadataTemplate.Controls.Add(this.labelCreationDate);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxLastPrintedBy);
            this.tabPageMetadataTemplate.Controls.Add(this.labelLastPrintedBy);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxApplication);
            this.tabPageMetadataTemplate.Controls.Add(this.labelApplication);
            this.tabPageMetadataTemplate.Controls.Add(this.labelEditTime);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxManager);
            this.tabPageMetadataTemplate.Controls.Add(this.labelManager);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxTemplate);
            this.tabPageMetadataTemplate.Controls.Add(this.labelTemplate);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxCompany);
            this.tabPageMetadataTemplate.Controls.Add(this.labelCompany);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxContentType);
            this.tabPageMetadataTemplate.Controls.Add(this.labelContentType);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxLastModifiedBy);
            this.tabPageMetadataTemplate.Controls.Add(this.labelLastModifiedBy);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxStatus);
            this.tabPageMetadataTemplate.Controls.Add(this.labelStatus);
            this.tabPageMetadataTemplate.Controls.Add(this.labelRevNumber);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxComments);
            this.tabPageMetadataTemplate.Controls.Add(this.labelComments);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxCategory);
            this.tabPageMetadataTemplate.Controls.Add(this.labelCategory);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxProducer);
            this.tabPageMetadataTemplate.Controls.Add(this.labelProducer);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxCreator);
            this.tabPageMetadataTemplate.Controls.Add(this.labelCreator);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxKeywords);
            this.tabPageMetadataTemplate.Controls.Add(this.labelKeywords);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxAuthor);
            this.tabPageMetadataTemplate.Controls.Add(this.labelAuthor);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxSubject);
            this.tabPageMetadataTemplate.Controls.Add(this.labelSubject);
            this.tabPageMetadataTemplate.Controls.Add(this.textBoxTitle);
            this.tabPageMetadataTemplate.Controls.Add(this.labelTitle);
            this.tabPageMetadataTemplate.Name = "tabPageMetadataTemplate";
            this.toolTip1.SetToolTip(this.tabPageMetadataTemplate, resources.GetString("tabPageMetadataTemplate.ToolTip"));
            this.tabPageMetadataTemplate.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.numericUpDownEditTime, "numericUpDownEditTime");
            this.numericUpDownEditTime.Maximum = new decimal(new int[] { -402653185, -1613725636, 54210108, 0 });
            this.numericUpDownEditTime.Name = "numericUpDownEditTime";
            this.toolTip1.SetToolTip(this.numericUpDownEditTime, resources.GetString("numericUpDownEditTime.ToolTip"));

            resources.ApplyResources(this.numericUpDownRevNumber, "numericUpDownRevNumber");
            this.numericUpDownRevNumber.Maximum = new decimal(new int[] { -402653185, -1613725636, 54210108, 0 });
            this.numericUpDownRevNumber.Name = "numericUpDownRevNumber";
            this.toolTip1.SetToolTip(this.numericUpDownRevNumber, resources.GetString("numericUpDownRevNumber.ToolTip"));

            resources.ApplyResources(this.checkBoxRemovePrintedDate, "checkBoxRemovePrintedDate");
            this.checkBoxRemovePrintedDate.Name = "checkBoxRemovePrintedDate";
            this.toolTip1.SetToolTip(this.checkBoxRemovePrintedDate, resources.GetString("checkBoxRemovePrintedDate.ToolTip"));
            this.checkBoxRemovePrintedDate.UseVisualStyleBackColor = true;
            this.checkBoxRemovePrintedDate.CheckedChanged += new System.EventHandler(this.checkBoxRemovePrintedDate_CheckedChanged);

            resources.ApplyResources(this.checkBoxRemoveModDate, "checkBoxRemoveModDate");
            this.checkBoxRemoveModDate.Name = "checkBoxRemoveModDate";
            this.toolTip1.SetToolTip(this.checkBoxRemoveModDate, resources.GetString("checkBoxRemoveModDate.ToolTip"));
            this.checkBoxRemoveModDate.UseVisualStyleBackColor = true;
            this.checkBoxRemoveModDate.CheckedChanged += new System.EventHandler(this.checkBoxRemoveModDate_CheckedChanged);

            resources.ApplyResources(this.checkBoxRemoveCreationDate, "checkBoxRemoveCreationDate");
            this.checkBoxRemoveCreationDate.Name = "checkBoxRemoveCreationDate";
            this.toolTip1.SetToolTip(this.checkBoxRemoveCreationDate, resources.GetString("checkBoxRemoveCreationDate.ToolTip"));
            this.checkBoxRemoveCreationDate.UseVisualStyleBackColor = true;
            this.checkBoxRemoveCreationDate.CheckedChanged += new System.EventHandler(this.checkBoxRemoveCreationDate_CheckedChanged);

            resources.ApplyResources(this.dateTimeLastPrintedDate, "dateTimeLastPrintedDate");
            this.dateTimeLastPrintedDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeLastPrintedDate.Name = "dateTimeLastPrintedDate";
            this.toolTip1.SetToolTip(this.dateTimeLastPrintedDate, resources.GetString("dateTimeLastPrintedDate.ToolTip"));

            resources.ApplyResources(this.dateTimeModification, "dateTimeModification");
            this.dateTimeModification.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeModification.Name = "dateTimeModification";
            this.toolTip1.SetToolTip(this.dateTimeModification, resources.GetString("dateTimeModification.ToolTip"));

            resources.ApplyResources(this.dateTimeCreation, "dateTimeCreation");
            this.dateTimeCreation.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeCreation.Name = "dateTimeCreation";
            this.toolTip1.SetToolTip(this.dateTimeCreation, resources.GetString("dateTimeCreation.ToolTip"));

            resources.ApplyResources(this.labelLastPrintedDate, "labelLastPrintedDate");
            this.labelLastPrintedDate.Name = "labelLastPrintedDate";
            this.toolTip1.SetToolTip(this.labelLastPrintedDate, resources.GetString("labelLastPrintedDate.ToolTip"));

            resources.ApplyResources(this.labelModificationDate, "labelModificationDate");
            this.labelModificationDate.Name = "labelModificationDate";
            this.toolTip1.SetToolTip(this.labelModificationDate, resources.GetString("labelModificationDate.ToolTip"));

            resources.ApplyResources(this.labelCreationDate, "labelCreationDate");
            this.labelCreationDate.Name = "labelCreationDate";
            this.toolTip1.SetToolTip(this.labelCreationDate, resources.GetString("labelCreationDate.ToolTip"));

            resources.ApplyResources(this.textBoxLastPrintedBy, "textBoxLastPrintedBy");
            this.textBoxLastPrintedBy.Name = "textBoxLastPrintedBy";
            this.toolTip1.SetToolTip(this.textBoxLastPrintedBy, resources.GetString("textBoxLastPrintedBy.ToolTip"));
            this.textBoxLastPrintedBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxLastPrintedBy_KeyPress);

            resources.ApplyResources(this.labelLastPrintedBy, "labelLastPrintedBy");
            this.labelLastPrintedBy.Name = "labelLastPrintedBy";
            this.toolTip1.SetToolTip(this.labelLastPrintedBy, resources.GetString("labelLastPrintedBy.ToolTip"));

            resources.ApplyResources(this.textBoxApplication, "textBoxApplication");
            this.textBoxApplication.Name = "textBoxApplication";
            this.toolTip1.SetToolTip(this.textBoxApplication, resources.GetString("textBoxApplication.ToolTip"));
            this.textBoxApplication.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxApplication_KeyPress);

            resources.ApplyResources(this.labelApplication, "labelApplication");
            this.labelApplication.Name = "labelApplication";
            this.toolTip1.SetToolTip(this.labelApplication, resources.GetString("labelApplication.ToolTip"));

            resources.ApplyResources(this.labelEditTime, "labelEditTime");
            this.labelEditTime.Name = "labelEditTime";
            this.toolTip1.SetToolTip(this.labelEditTime, resources.GetString("labelEditTime.ToolTip"));

            resources.ApplyResources(this.textBoxManager, "textBoxManager");
            this.textBoxManager.Name = "textBoxManager";
            this.toolTip1.SetToolTip(this.textBoxManager, resources.GetString("textBoxManager.ToolTip"));
            this.textBoxManager.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxManager_KeyPress);

            resources.ApplyResources(this.labelManager, "labelManager");
            this.labelManager.Name = "labelManager";
            this.toolTip1.SetToolTip(this.labelManager, resources.GetString("labelManager.ToolTip"));

            resources.ApplyResources(this.textBoxTemplate, "textBoxTemplate");
            this.textBoxTemplate.Name = "textBoxTemplate";
            this.toolTip1.SetToolTip(this.textBoxTemplate, resources.GetString("textBoxTemplate.ToolTip"));
            this.textBoxTemplate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTemplate_KeyPress);

            resources.ApplyResources(this.labelTemplate, "labelTemplate");
            this.labelTemplate.Name = "labelTemplate";
            this.toolTip1.SetToolTip(this.labelTemplate, resources.GetString("labelTemplate.ToolTip"));

            resources.ApplyResources(this.textBoxCompany, "textBoxCompany");
            this.textBoxCompany.Name = "textBoxCompany";
            this.toolTip1.SetToolTip(this.textBoxCompany, resources.GetString("textBoxCompany.ToolTip"));
            this.textBoxCompany.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCompany_KeyPress);

            resources.ApplyResources(this.labelCompany, "labelCompany");
            this.labelCompany.Name = "labelCompany";
            this.toolTip1.SetToolTip(this.labelCompany, resources.GetString("labelCompany.ToolTip"));

            resources.ApplyResources(this.textBoxContentType, "textBoxContentType");
            this.textBoxContentType.Name = "textBoxContentType";
            this.toolTip1.SetToolTip(this.textBoxContentType, resources.GetString("textBoxContentType.ToolTip"));
            this.textBoxContentType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxContentType_KeyPress);

            resources.ApplyResources(this.labelContentType, "labelContentType");
            this.labelContentType.Name = "labelContentType";
            this.toolTip1.SetToolTip(this.labelContentType, resources.GetString("labelContentType.ToolTip"));

            resources.ApplyResources(this.textBoxLastModifiedBy, "textBoxLastModifiedBy");
            this.textBoxLastModifiedBy.Name = "textBoxLastModifiedBy";
            this.toolTip1.SetToolTip(this.textBoxLastModifiedBy, resources.GetString("textBoxLastModifiedBy.ToolTip"));
            this.textBoxLastModifiedBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxLastModifiedBy_KeyPress);

            resources.ApplyResources(this.labelLastModifiedBy, "labelLastModifiedBy");
            this.labelLastModifiedBy.Name = "labelLastModifiedBy";
            this.toolTip1.SetToolTip(this.labelLastModifiedBy, resources.GetString("labelLastModifiedBy.ToolTip"));

            resources.ApplyResources(this.textBoxStatus, "textBoxStatus");
            this.textBoxStatus.Name = "textBoxStatus";
            this.toolTip1.SetToolTip(this.textBoxStatus, resources.GetString("textBoxStatus.ToolTip"));
            this.textBoxStatus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxStatus_KeyPress);

            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            this.toolTip1.SetToolTip(this.labelStatus, resources.GetString("labelStatus.ToolTip"));

            resources.ApplyResources(this.labelRevNumber, "labelRevNumber");
            this.labelRevNumber.Name = "labelRevNumber";
            this.toolTip1.SetToolTip(this.labelRevNumber, resources.GetString("labelRevNumber.ToolTip"));

            resources.ApplyResources(this.textBoxComments, "textBoxComments");
            this.textBoxComments.Name = "textBoxComments";
            this.toolTip1.SetToolTip(this.textBoxComments, resources.GetString("textBoxComments.ToolTip"));
            this.textBoxComments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxComments_KeyPress);

            resources.ApplyResources(this.labelComments, "labelComments");
            this.labelComments.Name = "labelComments";
            this.toolTip1.SetToolTip(this.labelComments, resources.GetString("labelComments.ToolTip"));

            resources.ApplyResources(this.textBoxCategory, "textBoxCategory");
            this.textBoxCategory.Name = "textBoxCategory";
            this.toolTip1.SetToolTip(this.textBoxCategory, resources.GetString("textBoxCategory.ToolTip"));
            this.textBoxCategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCategory_KeyPress);

            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.Name = "labelCategory";
            this.toolTip1.SetToolTip(this.labelCategory, resources.GetString("labelCategory.ToolTip"));

            resources.ApplyResources(this.textBoxProducer, "textBoxProducer");
            this.textBoxProducer.Name = "textBoxProducer";
            this.toolTip1.SetToolTip(this.textBoxProducer, resources.GetString("textBoxProducer.ToolTip"));
            this.textBoxProducer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxProducer_KeyPress);

            resources.ApplyResources(this.labelProducer, "labelProducer");
            this.labelProducer.Name = "labelProducer";
            this.toolTip1.SetToolTip(this.labelProducer, resources.GetString("labelProducer.ToolTip"));

            resources.ApplyResources(this.textBoxCreator, "textBoxCreator");
            this.textBoxCreator.Name = "textBoxCreator";
            this.toolTip1.SetToolTip(this.textBoxCreator, resources.GetString("textBoxCreator.ToolTip"));
            this.textBoxCreator.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCreator_KeyPress);

            resources.ApplyResources(this.labelCreator, "labelCreator");
            this.labelCreator.Name = "labelCreator";
            this.toolTip1.SetToolTip(this.labelCreator, resources.GetString("labelCreator.ToolTip"));

            resources.ApplyResources(this.textBoxKeywords, "textBoxKeywords");
            this.textBoxKeywords.Name = "textBoxKeywords";
            this.toolTip1.SetToolTip(this.textBoxKeywords, resources.GetString("textBoxKeywords.ToolTip"));
            this.textBoxKeywords.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeywords_KeyPress);

            resources.ApplyResources(this.labelKeywords, "labelKeywords");
            this.labelKeywords.Name = "labelKeywords";
            this.toolTip1.SetToolTip(this.labelKeywords, resources.GetString("labelKeywords.ToolTip"));

            resources.ApplyResources(this.textBoxAuthor, "textBoxAuthor");
            this.textBoxAuthor.Name = "textBoxAuthor";
            this.toolTip1.SetToolTip(this.textBoxAuthor, resources.GetString("textBoxAuthor.ToolTip"));
            this.textBoxAuthor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAuthor_KeyPress);

            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.Name = "labelAuthor";
            this.toolTip1.SetToolTip(this.labelAuthor, resources.GetString("labelAuthor.ToolTip"));

            resources.ApplyResources(this.textBoxSubject, "textBoxSubject");
            this.textBoxSubject.Name = "textBoxSubject";
            this.toolTip1.SetToolTip(this.textBoxSubject, resources.GetString("textBoxSubject.ToolTip"));
            this.textBoxSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSubject_KeyPress);

            resources.ApplyResources(this.labelSubject, "labelSubject");
            this.labelSubject.Name = "labelSubject";
            this.toolTip1.SetToolTip(this.labelSubject, resources.GetString("labelSubject.ToolTip"));

            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            this.toolTip1.SetToolTip(this.textBoxTitle, resources.GetString("textBoxTitle.ToolTip"));
            this.textBoxTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTitle_KeyPress);

            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            this.toolTip1.SetToolTip(this.labelTitle, resources.GetString("labelTitle.ToolTip"));
            this.labelTitle.Click += new System.EventHandler(this.labelTitle_Click);

            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButtonMetaCleanOFF);
            this.groupBox1.Controls.Add(this.radioButtonMetaCleanON);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));

            resources.ApplyResources(this.radioButtonMetaCleanOFF, "radioButtonMetaCleanOFF");
            this.radioButtonMetaCleanOFF.Name = "radioButtonMetaCleanOFF";
            this.toolTip1.SetToolTip(this.radioButtonMetaCleanOFF, resources.GetString("radioButtonMetaCleanOFF.ToolTip"));
            this.radioButtonMetaCleanOFF.UseVisualStyleBackColor = true;
            this.radioButtonMetaCleanOFF.CheckedChanged += new System.EventHandler(this.radioButtonMetaCleanOFF_CheckedChanged);
            this.radioButtonMetaCleanOFF.Click += new System.EventHandler(this.radioButtonMetaCleanOFF_Click);

            resources.ApplyResources(this.radioButtonMetaCleanON, "radioButtonMetaCleanON");
            this.radioButtonMetaCleanON.Checked = true;
            this.radioButtonMetaCleanON.Name = "radioButtonMetaCleanON";
            this.radioButtonMetaCleanON.TabStop = true;
            this.toolTip1.SetToolTip(this.radioButtonMetaCleanON, resources.GetString("radioButtonMetaCleanON.ToolTip"));
            this.radioButtonMetaCleanON.UseVisualStyleBackColor = true;
            this.radioButtonMetaCleanON.CheckedChanged += new System.EventHandler(this.radioButtonMetaCleanON_CheckedChanged);
            this.radioButtonMetaCleanON.Click += new System.EventHandler(this.radioButtonMetaCleanON_Click);

            resources.ApplyResources(this.groupBoxFileType, "groupBoxFileType");
            this.groupBoxFileType.Controls.Add(this.checkBoxPdfSigned);
            this.groupBoxFileType.Controls.Add(this.checkBoxZIP);
            this.groupBoxFileType.Controls.Add(this.checkBoxMultimedia);
            this.groupBoxFileType.Controls.Add(this.checkBoxOpenOffice);
            this.groupBoxFileType.Controls.Add(this.checkBoxMicrosoftOffice);
            this.groupBoxFileType.Controls.Add(this.checkBoxPDF);
            this.groupBoxFileType.Name = "groupBoxFileType";
            this.groupBoxFileType.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBoxFileType, resources.GetString("groupBoxFileType.ToolTip"));

            resources.ApplyResources(this.checkBoxPdfSigned, "checkBoxPdfSigned");
            this.checkBoxPdfSigned.Name = "checkBoxPdfSigned";
            this.toolTip1.SetToolTip(this.checkBoxPdfSigned, resources.GetString("checkBoxPdfSigned.ToolTip"));
            this.checkBoxPdfSigned.UseVisualStyleBackColor = true;
            this.checkBoxPdfSigned.CheckedChanged += new System.EventHandler(this.checkBoxPdfSigned_CheckedChanged);
            this.checkBoxPdfSigned.Click += new System.EventHandler(this.checkBoxPdfSigned_Click);

            resources.ApplyResources(this.checkBoxZIP, "checkBoxZIP");
            this.checkBoxZIP.Checked = true;
            this.checkBoxZIP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxZIP.Name = "checkBoxZIP";
            this.toolTip1.SetToolTip(this.checkBoxZIP, resources.GetString("checkBoxZIP.ToolTip"));
            this.checkBoxZIP.UseVisualStyleBackColor = true;
            this.checkBoxZIP.Click += new System.EventHandler(this.checkBoxZIP_Click);

            resources.ApplyResources(this.checkBoxMultimedia, "checkBoxMultimedia");
            this.checkBoxMultimedia.Checked = true;
            this.checkBoxMultimedia.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMultimedia.Name = "checkBoxMultimedia";
            this.toolTip1.SetToolTip(this.checkBoxMultimedia, resources.GetString("checkBoxMultimedia.ToolTip"));
            this.checkBoxMultimedia.UseVisualStyleBackColor = true;
            this.checkBoxMultimedia.CheckedChanged += new System.EventHandler(this.checkBoxMultimedia_CheckedChanged);
            this.checkBoxMultimedia.CheckStateChanged += new System.EventHandler(this.checkBoxMultimedia_CheckStateChanged);
            this.checkBoxMultimedia.Click += new System.EventHandler(this.checkBoxMultimedia_Click);

            resources.ApplyResources(this.checkBoxOpenOffice, "checkBoxOpenOffice");
            this.checkBoxOpenOffice.Checked = true;
            this.checkBoxOpenOffice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOpenOffice.Name = "checkBoxOpenOffice";
            this.toolTip1.SetToolTip(this.checkBoxOpenOffice, resources.GetString("checkBoxOpenOffice.ToolTip"));
            this.checkBoxOpenOffice.UseVisualStyleBackColor = true;
            this.checkBoxOpenOffice.CheckedChanged += new System.EventHandler(this.checkBoxOpenOffice_CheckedChanged);
            this.checkBoxOpenOffice.CheckStateChanged += new System.EventHandler(this.checkBoxOpenOffice_CheckStateChanged);
            this.checkBoxOpenOffice.Click += new System.EventHandler(this.checkBoxOpenOffice_Click);

            resources.ApplyResources(this.checkBoxMicrosoftOffice, "checkBoxMicrosoftOffice");
            this.checkBoxMicrosoftOffice.Checked = true;
            this.checkBoxMicrosoftOffice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMicrosoftOffice.Name = "checkBoxMicrosoftOffice";
            this.toolTip1.SetToolTip(this.checkBoxMicrosoftOffice, resources.GetString("checkBoxMicrosoftOffice.ToolTip"));
            this.checkBoxMicrosoftOffice.UseVisualStyleBackColor = true;
            this.checkBoxMicrosoftOffice.CheckedChanged += new System.EventHandler(this.checkBoxMicrosoftOffice_CheckedChanged);
            this.checkBoxMicrosoftOffice.CheckStateChanged += new System.EventHandler(this.checkBoxMicrosoftOffice_CheckStateChanged);
            this.checkBoxMicrosoftOffice.Click += new System.EventHandler(this.checkBoxMicrosoftOffice_Click);

            resources.ApplyResources(this.checkBoxPDF, "checkBoxPDF");
            this.checkBoxPDF.Checked = true;
            this.checkBoxPDF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPDF.Name = "checkBoxPDF";
            this.toolTip1.SetToolTip(this.checkBoxPDF, resources.GetString("checkBoxPDF.ToolTip"));
            this.checkBoxPDF.UseVisualStyleBackColor = true;
            this.checkBoxPDF.CheckedChanged += new System.EventHandler(this.checkBoxPDF_CheckedChanged);
            this.checkBoxPDF.CheckStateChanged += new System.EventHandler(this.checkBoxPDF_CheckStateChanged);
            this.checkBoxPDF.Click += new System.EventHandler(this.checkBoxPDF_Click);

            resources.ApplyResources(this.groupBoxMetadataOptions, "groupBoxMetadataOptions");
            this.groupBoxMetadataOptions.Controls.Add(this.radioButtonCustom);
            this.groupBoxMetadataOptions.Controls.Add(this.radioButtonRemoveAll);
            this.groupBoxMetadataOptions.Name = "groupBoxMetadataOptions";
            this.groupBoxMetadataOptions.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBoxMetadataOptions, resources.GetString("groupBoxMetadataOptions.ToolTip"));

            resources.ApplyResources(this.radioButtonCustom, "radioButtonCustom");
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.toolTip1.SetToolTip(this.radioButtonCustom, resources.GetString("radioButtonCustom.ToolTip"));
            this.radioButtonCustom.UseVisualStyleBackColor = true;
            this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
            this.radioButtonCustom.Click += new System.EventHandler(this.radioButtonCustom_Click);

            resources.ApplyResources(this.radioButtonRemoveAll, "radioButtonRemoveAll");
            this.radioButtonRemoveAll.Checked = true;
            this.radioButtonRemoveAll.Name = "radioButtonRemoveAll";
            this.radioButtonRemoveAll.TabStop = true;
            this.toolTip1.SetToolTip(this.radioButtonRemoveAll, resources.GetString("radioButtonRemoveAll.ToolTip"));
            this.radioButtonRemoveAll.UseVisualStyleBackColor = true;
            this.radioButtonRemoveAll.CheckedChanged += new System.EventHandler(this.radioButtonRemoveAll_CheckedChanged);
            this.radioButtonRemoveAll.Click += new System.EventHandler(this.radioButtonRemoveAll_Click);

            resources.ApplyResources(this.label1, "label1");
            this.label1.Image = MetaCleanForOutlook.Properties.Resources.info1;
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));

            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.inputKeyWordsAlert);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox2, resources.GetString("groupBox2.ToolTip"));

            resources.ApplyResources(this.inputKeyWordsAlert, "inputKeyWordsAlert");
            this.inputKeyWordsAlert.Name = "inputKeyWordsAlert";
            this.toolTip1.SetToolTip(this.inputKeyWordsAlert, resources.GetString("inputKeyWordsAlert.ToolTip"));

            resources.ApplyResources(this.labelSaveConfig, "labelSaveConfig");
            this.labelSaveConfig.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSaveConfig.Image = MetaCleanForOutlook.Properties.Resources.save3;
            this.labelSaveConfig.Name = "labelSaveConfig";
            this.toolTip1.SetToolTip(this.labelSaveConfig, resources.GetString("labelSaveConfig.ToolTip"));
            this.labelSaveConfig.Click += new System.EventHandler(this.labelSaveConfig_Click);
            this.labelSaveConfig.MouseEnter += new System.EventHandler(this.labelSaveConfig_MouseEnter);
            this.labelSaveConfig.MouseLeave += new System.EventHandler(this.labelSaveConfig_MouseLeave);

            resources.ApplyResources(this.labelSalir, "labelSalir");
            this.labelSalir.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSalir.Image = MetaCleanForOutlook.Properties.Resources.atras;
            this.labelSalir.Name = "labelSalir";
            this.toolTip1.SetToolTip(this.labelSalir, resources.GetString("labelSalir.ToolTip"));
            this.labelSalir.Click += new System.EventHandler(this.labelSalir_Click);
            this.labelSalir.MouseEnter += new System.EventHandler(this.labelSalir_MouseEnter);
            this.labelSalir.MouseLeave += new System.EventHandler(this.labelSalir_MouseLeave);

            resources.ApplyResources(this.labelComprar, "labelComprar");
            this.labelComprar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelComprar.Image = MetaCleanForOutlook.Properties.Resources.carrito;
            this.labelComprar.Name = "labelComprar";
            this.toolTip1.SetToolTip(this.labelComprar, resources.GetString("labelComprar.ToolTip"));
            this.labelComprar.Click += new System.EventHandler(this.labelComprar_Click);
            this.labelComprar.MouseEnter += new System.EventHandler(this.labelComprar_MouseEnter);
            this.labelComprar.MouseLeave += new System.EventHandler(this.labelComprar_MouseLeave);

            resources.ApplyResources(this.label2, "label2");
            this.label2.Image = MetaCleanForOutlook.Properties.Resources.info1;
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));

            resources.ApplyResources(this.textBoxExcludedDomains, "textBoxExcludedDomains");
            this.textBoxExcludedDomains.Name = "textBoxExcludedDomains";
            this.toolTip1.SetToolTip(this.textBoxExcludedDomains, resources.GetString("textBoxExcludedDomains.ToolTip"));

            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.textBoxExcludedDomains);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.labelSaveConfig);
            this.Controls.Add(this.labelSalir);
            this.Controls.Add(this.labelComprar);
            this.Controls.Add(this.groupBoxMetadataOptions);
            this.Controls.Add(this.groupBoxFileType);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControlPlantilla);
            this.MinimizeBox = false;
            this.Name = "ConfigMetaClean";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Activated += new System.EventHandler(this.ConfigMetaClean_Activated);
            this.Load += new System.EventHandler(this.ConfigMetaClean_Load);
            this.tabControlPlantilla.ResumeLayout(false);
            this.tabPageMetadataTemplate.ResumeLayout(false);
            this.tabPageMetadataTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEditTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRevNumber)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxFileType.ResumeLayout(false);
            this.groupBoxFileType.PerformLayout();
            this.groupBoxMetadataOptions.ResumeLayout(false);
            this.groupBoxMetadataOptions.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControlPlantilla;
        private System.Windows.Forms.TabPage tabPageMetadataTemplate;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.TextBox textBoxKeywords;
        private System.Windows.Forms.Label labelKeywords;
        private System.Windows.Forms.TextBox textBoxAuthor;
        private System.Windows.Forms.Label labelAuthor;
        private System.Windows.Forms.TextBox textBoxComments;
        private System.Windows.Forms.Label labelComments;
        private System.Windows.Forms.TextBox textBoxCategory;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.TextBox textBoxProducer;
        private System.Windows.Forms.Label labelProducer;
        private System.Windows.Forms.TextBox textBoxCreator;
        private System.Windows.Forms.Label labelCreator;
        private System.Windows.Forms.Label labelEditTime;
        private System.Windows.Forms.TextBox textBoxManager;
        private System.Windows.Forms.Label labelManager;
        private System.Windows.Forms.TextBox textBoxTemplate;
        private System.Windows.Forms.Label labelTemplate;
        private System.Windows.Forms.TextBox textBoxCompany;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.TextBox textBoxContentType;
        private System.Windows.Forms.Label labelContentType;
        private System.Windows.Forms.TextBox textBoxLastModifiedBy;
        private System.Windows.Forms.Label labelLastModifiedBy;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelRevNumber;
        private System.Windows.Forms.Label labelLastPrintedDate;
        private System.Windows.Forms.Label labelModificationDate;
        private System.Windows.Forms.Label labelCreationDate;
        private System.Windows.Forms.TextBox textBoxLastPrintedBy;
        private System.Windows.Forms.Label labelLastPrintedBy;
        private System.Windows.Forms.TextBox textBoxApplication;
        private System.Windows.Forms.Label labelApplication;
        private System.Windows.Forms.DateTimePicker dateTimeModification;
        private System.Windows.Forms.DateTimePicker dateTimeCreation;
        private System.Windows.Forms.DateTimePicker dateTimeLastPrintedDate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonMetaCleanOFF;
        private System.Windows.Forms.GroupBox groupBoxFileType;
        private System.Windows.Forms.CheckBox checkBoxMultimedia;
        private System.Windows.Forms.CheckBox checkBoxOpenOffice;
        private System.Windows.Forms.CheckBox checkBoxMicrosoftOffice;
        private System.Windows.Forms.CheckBox checkBoxPDF;
        private System.Windows.Forms.GroupBox groupBoxMetadataOptions;
        private System.Windows.Forms.RadioButton radioButtonCustom;
        private System.Windows.Forms.RadioButton radioButtonRemoveAll;
        private System.Windows.Forms.CheckBox checkBoxRemovePrintedDate;
        private System.Windows.Forms.CheckBox checkBoxRemoveModDate;
        private System.Windows.Forms.CheckBox checkBoxRemoveCreationDate;
        private System.Windows.Forms.NumericUpDown numericUpDownRevNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownEditTime;
        private System.Windows.Forms.CheckBox checkBoxZIP;
        private System.Windows.Forms.Label labelSalir;
        public System.Windows.Forms.Label labelComprar;
        public System.Windows.Forms.RadioButton radioButtonMetaCleanON;
        public System.Windows.Forms.Label labelSaveConfig;
        private System.Windows.Forms.CheckBox checkBoxPdfSigned;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox inputKeyWordsAlert;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.TextBox textBoxExcludedDomains;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}

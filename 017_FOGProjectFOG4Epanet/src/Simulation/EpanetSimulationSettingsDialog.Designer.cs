using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.Project.FOG4Epanet.Simulation
{
    partial class EpanetSimulationSettingsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Button btnSaveSettings;
        private GroupBox grbOptional;
        private GroupBox grbSimulation;
        private GroupBox grbOptions;
        private CheckBox chbOpenStatusReport;
        private CheckBox chbQualityReaction;
        private CheckBox chbHydraulicEnergy;
        private TextBox txtDescription;
        private TextBox txtResultFileName;
        private Button btnStartSimulation;
        private Button btnCancel;
        private GroupBox grbSettings;
        private TabControl tbcSimulationSettings;
        private TabPage tabHydraulicEnergy;
        private GroupBox grbHydraulic;
        private GroupBox grbEnergy;
        private TabPage tabQualityReactions;
        private GroupBox grbReactions;
        private GroupBox grbQuality;
        private GroupBox grbTraceNode;
        private Button btnShowNode;
        private TabPage tabResultReport;
        private GroupBox grbSaveResultTextReport;
        private GroupBox grbResultPresentation;
        private GroupBox grbAfterComputation;
        private GroupBox grbDecimalNumber;
        private GroupBox grbLinkParameters;
        private NumericUpDown nudFlow;
        private NumericUpDown nudVelocity;
        private NumericUpDown nudReactionRate;
        private NumericUpDown nudLinkQuality;
        private GroupBox grbNodeParameters;
        private NumericUpDown nudNodeQuality;
        private NumericUpDown nudHead;
        private NumericUpDown nudPressure;
        private NumericUpDown nudDemand;
        private FOGDomainControl fdcSimulationType;
        private FOGDomainControl fdcHydraulicTimeStep;
        private FOGDomainControl fdcTotalDuration;
        private FOGDomainControl fdcQualityTimeStep;
        private FOGDomainControl fdcReportStartTime;
        private FOGDomainControl fdcReportTimeStep;
        private FOGDomainControl fdcStatusReport;
        private FogNumericControl fncGlobalRoughnessMultiplier;
        private FogNumericControl fncGlobalDemandMultiplier;
        private FOGDomainControl fdcFlowUnits;
        private FOGDomainControl fdcUnbalanced;
        private FOGDomainControl fdcHeadlossFormula;
        private FogNumericControl fncAccuracy;
        private FogNumericControl fncMaximumTrials;
        private FogNumericControl fncRelativeViscosity;
        private FogNumericControl fncSpecificGravity;
        private FogNumericControl fncEmitterExponent;
        private FogNumericControl fncDemandCharge;
        private FogNumericControl fncEnergyPricePerKwh;
        private FogNumericControl fncPumpEfficiency;
        private FogNumericControl fncQualityTolerance;
        private FogNumericControl fncRelativeDiffusivity;
        private FOGDomainControl fdcMassUnits;
        private FOGDomainControl fdcParameter;
        private FOGDomainControl fdcWallReactionOrder;
        private FogNumericControl fncWallCoeffCorrelation;
        private FogNumericControl fncLimitingConcentration;
        private FogNumericControl fncGlobalWallCoeff;
        private FogNumericControl fncGlobalBulkCoeff;
        private FogNumericControl fncBulkReactionOrder;
        private ImageList imageList1;
        private FOGDomainControl fdcLinkParameter;
        private FOGDomainControl fdcNodeParameter;
        private TextBox txtJunctionNodeID;
        private FOGEpanetTimeControl ftcReportStartTime;
        private FOGEpanetTimeControl ftcReportTimeStep;
        private FOGEpanetTimeControl ftcQualityTimeStep;
        private FOGEpanetTimeControl ftcHydraulicTimeStep;
        private FOGEpanetTimeControl ftcStartClockTime;
        private FOGEpanetTimeControl ftcTotalDuration;
        private FOGEpanetTimeControl ftcPatternTimeStep;
        private CheckBox chbFullReport;
        private CheckBox chbReaction;
        private CheckBox chbEnergy;
        private CheckBox chbShowSettings;
        private NumericUpDown nudUnitHeadloss;
        private CheckBox btnSelectNode;
        private FOGTableFieldControl tfcPricePattern;
        private FOGTableFieldControl tfcDefaultPattern;
        private CheckBox chkCurrentTabularData;
        private CheckBox chkImportStatisticsTabularData;
        private TabPage tabCapacityFireflow;
        private CheckBox chbResidualPressure;
        private FogNumericControl numFlowInterval;
        private FogNumericControl numResidualPressure;
        private FogNumericControl numMaximumFlowToTest;
        private FogNumericControl numDesignPressure;
        private CheckBox chbCalculateResidualPressure;
        private FOGDomainControl fdcNodesToCheckCapacity;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblGlobalDemandMultiplier;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetSimulationSettingsDialog));
            System.Windows.Forms.Label lblGlobalRoughnessMultiplier;
            System.Windows.Forms.Label lblEmitterExponent;
            System.Windows.Forms.Label lblDefaultPattern;
            System.Windows.Forms.Label lblUnbalanced;
            System.Windows.Forms.Label lblAccuracy;
            System.Windows.Forms.Label lblMaximumTrials;
            System.Windows.Forms.Label lblRelativeViscosity;
            System.Windows.Forms.Label lblSpecificGravity;
            System.Windows.Forms.Label lblHeadlossFormula;
            System.Windows.Forms.Label lblStatusReport;
            System.Windows.Forms.Label lblFlowUnits;
            System.Windows.Forms.Label lblDemandCharge;
            System.Windows.Forms.Label lblPricePattern;
            System.Windows.Forms.Label lblenergyPricePerKwh;
            System.Windows.Forms.Label lblPumpEfficiency;
            System.Windows.Forms.Label lblStartClockTime;
            System.Windows.Forms.Label lblSimulationType;
            System.Windows.Forms.Label lblDescription;
            System.Windows.Forms.Label lblResultFileName;
            System.Windows.Forms.Label lblTotalDuration;
            System.Windows.Forms.Label lblHydraulicTimeStep;
            System.Windows.Forms.Label lblQualityTimeStep;
            System.Windows.Forms.Label lblPatternTimeStep;
            System.Windows.Forms.Label lblReportTimeStep;
            System.Windows.Forms.Label lblReportStartTime;
            System.Windows.Forms.Label lblWallCoeffCorrelation;
            System.Windows.Forms.Label lblLimitingConcentration;
            System.Windows.Forms.Label lblGlobalWallCoeff;
            System.Windows.Forms.Label lblGlobalBulkCoeff;
            System.Windows.Forms.Label lblWallReactionOrder;
            System.Windows.Forms.Label lblBulkReactionOrder;
            System.Windows.Forms.Label lblJunctionNodeID;
            System.Windows.Forms.Label lblQualityTolerance;
            System.Windows.Forms.Label lblRelativeDiffusivity;
            System.Windows.Forms.Label lblMassUnits;
            System.Windows.Forms.Label lblParameter;
            System.Windows.Forms.Label lblNodeParam;
            System.Windows.Forms.Label lblLinkParam;
            System.Windows.Forms.Label lblUnitHeadloss;
            System.Windows.Forms.Label lblLinkQuality;
            System.Windows.Forms.Label lblFlow;
            System.Windows.Forms.Label lblReactionRate;
            System.Windows.Forms.Label lblVelocity;
            System.Windows.Forms.Label lblNodeQuality;
            System.Windows.Forms.Label lblHead;
            System.Windows.Forms.Label lblPressure;
            System.Windows.Forms.Label lblDemand;
            Label lblDesignPressure;
            Label lblMaximumFlowToTest;
            Label lblFlowInterval;
            Label lblNodeToCheckCapacity;
            btnSaveSettings = new System.Windows.Forms.Button();
            grbOptional = new System.Windows.Forms.GroupBox();
            fncGlobalRoughnessMultiplier = new FogNumericControl(components);
            fncGlobalDemandMultiplier = new FogNumericControl(components);
            grbSimulation = new System.Windows.Forms.GroupBox();
            ftcPatternTimeStep = new FOGEpanetTimeControl(components);
            ftcReportStartTime = new FOGEpanetTimeControl(components);
            ftcReportTimeStep = new FOGEpanetTimeControl(components);
            ftcQualityTimeStep = new FOGEpanetTimeControl(components);
            ftcHydraulicTimeStep = new FOGEpanetTimeControl(components);
            ftcStartClockTime = new FOGEpanetTimeControl(components);
            ftcTotalDuration = new FOGEpanetTimeControl(components);
            grbOptions = new System.Windows.Forms.GroupBox();
            chkImportStatisticsTabularData = new System.Windows.Forms.CheckBox();
            chkCurrentTabularData = new System.Windows.Forms.CheckBox();
            chbShowSettings = new System.Windows.Forms.CheckBox();
            chbOpenStatusReport = new System.Windows.Forms.CheckBox();
            chbQualityReaction = new System.Windows.Forms.CheckBox();
            chbHydraulicEnergy = new System.Windows.Forms.CheckBox();
            txtDescription = new System.Windows.Forms.TextBox();
            txtResultFileName = new System.Windows.Forms.TextBox();
            fdcSimulationType = new FOGDomainControl(components);
            fdcQualityTimeStep = new FOGDomainControl(components);
            fdcHydraulicTimeStep = new FOGDomainControl(components);
            fdcTotalDuration = new FOGDomainControl(components);
            fdcReportStartTime = new FOGDomainControl(components);
            fdcReportTimeStep = new FOGDomainControl(components);
            fdcStatusReport = new FOGDomainControl(components);
            btnStartSimulation = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            grbSettings = new System.Windows.Forms.GroupBox();
            tbcSimulationSettings = new System.Windows.Forms.TabControl();
            tabHydraulicEnergy = new System.Windows.Forms.TabPage();
            grbHydraulic = new System.Windows.Forms.GroupBox();
            tfcDefaultPattern = new FOGTableFieldControl(components);
            fdcUnbalanced = new FOGDomainControl(components);
            fdcHeadlossFormula = new FOGDomainControl(components);
            fdcFlowUnits = new FOGDomainControl(components);
            fncEmitterExponent = new FogNumericControl(components);
            fncAccuracy = new FogNumericControl(components);
            fncMaximumTrials = new FogNumericControl(components);
            fncRelativeViscosity = new FogNumericControl(components);
            fncSpecificGravity = new FogNumericControl(components);
            grbEnergy = new System.Windows.Forms.GroupBox();
            tfcPricePattern = new FOGTableFieldControl(components);
            fncDemandCharge = new FogNumericControl(components);
            fncEnergyPricePerKwh = new FogNumericControl(components);
            fncPumpEfficiency = new FogNumericControl(components);
            tabQualityReactions = new System.Windows.Forms.TabPage();
            grbReactions = new System.Windows.Forms.GroupBox();
            fdcWallReactionOrder = new FOGDomainControl(components);
            fncWallCoeffCorrelation = new FogNumericControl(components);
            fncLimitingConcentration = new FogNumericControl(components);
            fncGlobalWallCoeff = new FogNumericControl(components);
            fncGlobalBulkCoeff = new FogNumericControl(components);
            fncBulkReactionOrder = new FogNumericControl(components);
            grbQuality = new System.Windows.Forms.GroupBox();
            fncQualityTolerance = new FogNumericControl(components);
            fncRelativeDiffusivity = new FogNumericControl(components);
            grbTraceNode = new System.Windows.Forms.GroupBox();
            btnSelectNode = new System.Windows.Forms.CheckBox();
            imageList1 = new System.Windows.Forms.ImageList(components);
            txtJunctionNodeID = new System.Windows.Forms.TextBox();
            btnShowNode = new System.Windows.Forms.Button();
            fdcMassUnits = new FOGDomainControl(components);
            fdcParameter = new FOGDomainControl(components);
            tabResultReport = new System.Windows.Forms.TabPage();
            grbSaveResultTextReport = new System.Windows.Forms.GroupBox();
            chbFullReport = new System.Windows.Forms.CheckBox();
            chbReaction = new System.Windows.Forms.CheckBox();
            chbEnergy = new System.Windows.Forms.CheckBox();
            grbResultPresentation = new System.Windows.Forms.GroupBox();
            grbAfterComputation = new System.Windows.Forms.GroupBox();
            fdcLinkParameter = new FOGDomainControl(components);
            fdcNodeParameter = new FOGDomainControl(components);
            grbDecimalNumber = new System.Windows.Forms.GroupBox();
            grbLinkParameters = new System.Windows.Forms.GroupBox();
            nudUnitHeadloss = new System.Windows.Forms.NumericUpDown();
            nudFlow = new System.Windows.Forms.NumericUpDown();
            nudVelocity = new System.Windows.Forms.NumericUpDown();
            nudReactionRate = new System.Windows.Forms.NumericUpDown();
            nudLinkQuality = new System.Windows.Forms.NumericUpDown();
            grbNodeParameters = new System.Windows.Forms.GroupBox();
            nudNodeQuality = new System.Windows.Forms.NumericUpDown();
            nudHead = new System.Windows.Forms.NumericUpDown();
            nudPressure = new System.Windows.Forms.NumericUpDown();
            nudDemand = new System.Windows.Forms.NumericUpDown();
            tabCapacityFireflow = new TabPage();
            chbCalculateResidualPressure = new CheckBox();
            chbResidualPressure = new CheckBox();
            numFlowInterval = new FogNumericControl(components);
            numResidualPressure = new FogNumericControl(components);
            numMaximumFlowToTest = new FogNumericControl(components);
            numDesignPressure = new FogNumericControl(components);
            fdcNodesToCheckCapacity = new FOGDomainControl(components);
            lblGlobalDemandMultiplier = new System.Windows.Forms.Label();
            lblGlobalRoughnessMultiplier = new System.Windows.Forms.Label();
            lblStatusReport = new System.Windows.Forms.Label();
            lblStartClockTime = new System.Windows.Forms.Label();
            lblSimulationType = new System.Windows.Forms.Label();
            lblDescription = new System.Windows.Forms.Label();
            lblResultFileName = new System.Windows.Forms.Label();
            lblTotalDuration = new System.Windows.Forms.Label();
            lblHydraulicTimeStep = new System.Windows.Forms.Label();
            lblQualityTimeStep = new System.Windows.Forms.Label();
            lblPatternTimeStep = new System.Windows.Forms.Label();
            lblReportTimeStep = new System.Windows.Forms.Label();
            lblReportStartTime = new System.Windows.Forms.Label();
            lblEmitterExponent = new System.Windows.Forms.Label();
            lblDefaultPattern = new System.Windows.Forms.Label();
            lblUnbalanced = new System.Windows.Forms.Label();
            lblAccuracy = new System.Windows.Forms.Label();
            lblMaximumTrials = new System.Windows.Forms.Label();
            lblRelativeViscosity = new System.Windows.Forms.Label();
            lblSpecificGravity = new System.Windows.Forms.Label();
            lblHeadlossFormula = new System.Windows.Forms.Label();
            lblFlowUnits = new System.Windows.Forms.Label();
            lblDemandCharge = new System.Windows.Forms.Label();
            lblPricePattern = new System.Windows.Forms.Label();
            lblenergyPricePerKwh = new System.Windows.Forms.Label();
            lblPumpEfficiency = new System.Windows.Forms.Label();
            lblWallCoeffCorrelation = new System.Windows.Forms.Label();
            lblLimitingConcentration = new System.Windows.Forms.Label();
            lblGlobalWallCoeff = new System.Windows.Forms.Label();
            lblGlobalBulkCoeff = new System.Windows.Forms.Label();
            lblWallReactionOrder = new System.Windows.Forms.Label();
            lblBulkReactionOrder = new System.Windows.Forms.Label();
            lblJunctionNodeID = new System.Windows.Forms.Label();
            lblQualityTolerance = new System.Windows.Forms.Label();
            lblRelativeDiffusivity = new System.Windows.Forms.Label();
            lblMassUnits = new System.Windows.Forms.Label();
            lblParameter = new System.Windows.Forms.Label();
            lblNodeParam = new System.Windows.Forms.Label();
            lblLinkParam = new System.Windows.Forms.Label();
            lblUnitHeadloss = new System.Windows.Forms.Label();
            lblLinkQuality = new System.Windows.Forms.Label();
            lblFlow = new System.Windows.Forms.Label();
            lblReactionRate = new System.Windows.Forms.Label();
            lblVelocity = new System.Windows.Forms.Label();
            lblNodeQuality = new System.Windows.Forms.Label();
            lblHead = new System.Windows.Forms.Label();
            lblPressure = new System.Windows.Forms.Label();
            lblDemand = new System.Windows.Forms.Label();
            lblDesignPressure = new Label();
            lblMaximumFlowToTest = new Label();
            lblFlowInterval = new Label();
            lblNodeToCheckCapacity = new Label();
            grbOptional.SuspendLayout();
            grbSimulation.SuspendLayout();
            grbOptions.SuspendLayout();
            grbSettings.SuspendLayout();
            tbcSimulationSettings.SuspendLayout();
            tabHydraulicEnergy.SuspendLayout();
            grbHydraulic.SuspendLayout();
            grbEnergy.SuspendLayout();
            tabQualityReactions.SuspendLayout();
            grbReactions.SuspendLayout();
            grbQuality.SuspendLayout();
            grbTraceNode.SuspendLayout();
            tabResultReport.SuspendLayout();
            grbSaveResultTextReport.SuspendLayout();
            grbResultPresentation.SuspendLayout();
            grbAfterComputation.SuspendLayout();
            grbDecimalNumber.SuspendLayout();
            grbLinkParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudUnitHeadloss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudVelocity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudReactionRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudLinkQuality)).BeginInit();
            grbNodeParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudNodeQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudHead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudPressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nudDemand)).BeginInit();
            tabCapacityFireflow.SuspendLayout();
            SuspendLayout();
            // 
            // lblGlobalDemandMultiplier
            // 
            resources.ApplyResources(lblGlobalDemandMultiplier, "lblGlobalDemandMultiplier");
            lblGlobalDemandMultiplier.Name = "lblGlobalDemandMultiplier";
            // 
            // lblGlobalRoughnessMultiplier
            // 
            resources.ApplyResources(lblGlobalRoughnessMultiplier, "lblGlobalRoughnessMultiplier");
            lblGlobalRoughnessMultiplier.Name = "lblGlobalRoughnessMultiplier";
            // 
            // lblStatusReport
            // 
            resources.ApplyResources(lblStatusReport, "lblStatusReport");
            lblStatusReport.Name = "lblStatusReport";
            // 
            // lblStartClockTime
            // 
            resources.ApplyResources(lblStartClockTime, "lblStartClockTime");
            lblStartClockTime.Name = "lblStartClockTime";
            // 
            // lblSimulationType
            // 
            resources.ApplyResources(lblSimulationType, "lblSimulationType");
            lblSimulationType.Name = "lblSimulationType";
            // 
            // lblDescription
            // 
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Name = "lblDescription";
            // 
            // lblResultFileName
            // 
            resources.ApplyResources(lblResultFileName, "lblResultFileName");
            lblResultFileName.Name = "lblResultFileName";
            // 
            // lblTotalDuration
            // 
            resources.ApplyResources(lblTotalDuration, "lblTotalDuration");
            lblTotalDuration.Name = "lblTotalDuration";
            // 
            // lblHydraulicTimeStep
            // 
            resources.ApplyResources(lblHydraulicTimeStep, "lblHydraulicTimeStep");
            lblHydraulicTimeStep.Name = "lblHydraulicTimeStep";
            // 
            // lblQualityTimeStep
            // 
            resources.ApplyResources(lblQualityTimeStep, "lblQualityTimeStep");
            lblQualityTimeStep.Name = "lblQualityTimeStep";
            // 
            // lblPatternTimeStep
            // 
            resources.ApplyResources(lblPatternTimeStep, "lblPatternTimeStep");
            lblPatternTimeStep.Name = "lblPatternTimeStep";
            // 
            // lblReportTimeStep
            // 
            resources.ApplyResources(lblReportTimeStep, "lblReportTimeStep");
            lblReportTimeStep.Name = "lblReportTimeStep";
            // 
            // lblReportStartTime
            // 
            resources.ApplyResources(lblReportStartTime, "lblReportStartTime");
            lblReportStartTime.Name = "lblReportStartTime";
            // 
            // lblEmitterExponent
            // 
            resources.ApplyResources(lblEmitterExponent, "lblEmitterExponent");
            lblEmitterExponent.Name = "lblEmitterExponent";
            // 
            // lblDefaultPattern
            // 
            resources.ApplyResources(lblDefaultPattern, "lblDefaultPattern");
            lblDefaultPattern.Name = "lblDefaultPattern";
            // 
            // lblUnbalanced
            // 
            resources.ApplyResources(lblUnbalanced, "lblUnbalanced");
            lblUnbalanced.Name = "lblUnbalanced";
            // 
            // lblAccuracy
            // 
            resources.ApplyResources(lblAccuracy, "lblAccuracy");
            lblAccuracy.Name = "lblAccuracy";
            // 
            // lblMaximumTrials
            // 
            resources.ApplyResources(lblMaximumTrials, "lblMaximumTrials");
            lblMaximumTrials.Name = "lblMaximumTrials";
            // 
            // lblRelativeViscosity
            // 
            resources.ApplyResources(lblRelativeViscosity, "lblRelativeViscosity");
            lblRelativeViscosity.Name = "lblRelativeViscosity";
            // 
            // lblSpecificGravity
            // 
            resources.ApplyResources(lblSpecificGravity, "lblSpecificGravity");
            lblSpecificGravity.Name = "lblSpecificGravity";
            // 
            // lblHeadlossFormula
            // 
            resources.ApplyResources(lblHeadlossFormula, "lblHeadlossFormula");
            lblHeadlossFormula.Name = "lblHeadlossFormula";
            // 
            // lblFlowUnits
            // 
            resources.ApplyResources(lblFlowUnits, "lblFlowUnits");
            lblFlowUnits.Name = "lblFlowUnits";
            // 
            // lblDemandCharge
            // 
            resources.ApplyResources(lblDemandCharge, "lblDemandCharge");
            lblDemandCharge.Name = "lblDemandCharge";
            // 
            // lblPricePattern
            // 
            resources.ApplyResources(lblPricePattern, "lblPricePattern");
            lblPricePattern.Name = "lblPricePattern";
            // 
            // lblenergyPricePerKwh
            // 
            resources.ApplyResources(lblenergyPricePerKwh, "lblenergyPricePerKwh");
            lblenergyPricePerKwh.Name = "lblenergyPricePerKwh";
            // 
            // lblPumpEfficiency
            // 
            resources.ApplyResources(lblPumpEfficiency, "lblPumpEfficiency");
            lblPumpEfficiency.Name = "lblPumpEfficiency";
            // 
            // lblWallCoeffCorrelation
            // 
            resources.ApplyResources(lblWallCoeffCorrelation, "lblWallCoeffCorrelation");
            lblWallCoeffCorrelation.Name = "lblWallCoeffCorrelation";
            // 
            // lblLimitingConcentration
            // 
            resources.ApplyResources(lblLimitingConcentration, "lblLimitingConcentration");
            lblLimitingConcentration.Name = "lblLimitingConcentration";
            // 
            // lblGlobalWallCoeff
            // 
            resources.ApplyResources(lblGlobalWallCoeff, "lblGlobalWallCoeff");
            lblGlobalWallCoeff.Name = "lblGlobalWallCoeff";
            // 
            // lblGlobalBulkCoeff
            // 
            resources.ApplyResources(lblGlobalBulkCoeff, "lblGlobalBulkCoeff");
            lblGlobalBulkCoeff.Name = "lblGlobalBulkCoeff";
            // 
            // lblWallReactionOrder
            // 
            resources.ApplyResources(lblWallReactionOrder, "lblWallReactionOrder");
            lblWallReactionOrder.Name = "lblWallReactionOrder";
            // 
            // lblBulkReactionOrder
            // 
            resources.ApplyResources(lblBulkReactionOrder, "lblBulkReactionOrder");
            lblBulkReactionOrder.Name = "lblBulkReactionOrder";
            // 
            // lblJunctionNodeID
            // 
            resources.ApplyResources(lblJunctionNodeID, "lblJunctionNodeID");
            lblJunctionNodeID.Name = "lblJunctionNodeID";
            // 
            // lblQualityTolerance
            // 
            resources.ApplyResources(lblQualityTolerance, "lblQualityTolerance");
            lblQualityTolerance.Name = "lblQualityTolerance";
            // 
            // lblRelativeDiffusivity
            // 
            resources.ApplyResources(lblRelativeDiffusivity, "lblRelativeDiffusivity");
            lblRelativeDiffusivity.Name = "lblRelativeDiffusivity";
            // 
            // lblMassUnits
            // 
            resources.ApplyResources(lblMassUnits, "lblMassUnits");
            lblMassUnits.Name = "lblMassUnits";
            // 
            // lblParameter
            // 
            resources.ApplyResources(lblParameter, "lblParameter");
            lblParameter.Name = "lblParameter";
            // 
            // lblNodeParam
            // 
            resources.ApplyResources(lblNodeParam, "lblNodeParam");
            lblNodeParam.Name = "lblNodeParam";
            // 
            // lblLinkParam
            // 
            resources.ApplyResources(lblLinkParam, "lblLinkParam");
            lblLinkParam.Name = "lblLinkParam";
            // 
            // lblUnitHeadloss
            // 
            resources.ApplyResources(lblUnitHeadloss, "lblUnitHeadloss");
            lblUnitHeadloss.Name = "lblUnitHeadloss";
            // 
            // lblLinkQuality
            // 
            resources.ApplyResources(lblLinkQuality, "lblLinkQuality");
            lblLinkQuality.Name = "lblLinkQuality";
            // 
            // lblFlow
            // 
            resources.ApplyResources(lblFlow, "lblFlow");
            lblFlow.Name = "lblFlow";
            // 
            // lblReactionRate
            // 
            resources.ApplyResources(lblReactionRate, "lblReactionRate");
            lblReactionRate.Name = "lblReactionRate";
            // 
            // lblVelocity
            // 
            resources.ApplyResources(lblVelocity, "lblVelocity");
            lblVelocity.Name = "lblVelocity";
            // 
            // lblNodeQuality
            // 
            resources.ApplyResources(lblNodeQuality, "lblNodeQuality");
            lblNodeQuality.Name = "lblNodeQuality";
            // 
            // lblHead
            // 
            resources.ApplyResources(lblHead, "lblHead");
            lblHead.Name = "lblHead";
            // 
            // lblPressure
            // 
            resources.ApplyResources(lblPressure, "lblPressure");
            lblPressure.Name = "lblPressure";
            // 
            // lblDemand
            // 
            resources.ApplyResources(lblDemand, "lblDemand");
            lblDemand.Name = "lblDemand";
            // 
            // lblDesignPressure
            // 
            resources.ApplyResources(lblDesignPressure, "lblDesignPressure");
            lblDesignPressure.Name = "lblDesignPressure";
            // 
            // lblMaximumFlowToTest
            // 
            resources.ApplyResources(lblMaximumFlowToTest, "lblMaximumFlowToTest");
            lblMaximumFlowToTest.Name = "lblMaximumFlowToTest";
            // 
            // lblFlowInterval
            // 
            resources.ApplyResources(lblFlowInterval, "lblFlowInterval");
            lblFlowInterval.Name = "lblFlowInterval";
            // 
            // lblNodeToCheckCapacity
            // 
            resources.ApplyResources(lblNodeToCheckCapacity, "lblNodeToCheckCapacity");
            lblNodeToCheckCapacity.Name = "lblNodeToCheckCapacity";
            // 
            // btnSaveSettings
            // 
            resources.ApplyResources(btnSaveSettings, "btnSaveSettings");
            btnSaveSettings.Name = "btnSaveSettings";
            btnSaveSettings.UseVisualStyleBackColor = true;
            btnSaveSettings.Click += new System.EventHandler(btnSaveSettings_Click);
            // 
            // grbOptional
            // 
            resources.ApplyResources(grbOptional, "grbOptional");
            grbOptional.Controls.Add(lblGlobalDemandMultiplier);
            grbOptional.Controls.Add(lblGlobalRoughnessMultiplier);
            grbOptional.Controls.Add(fncGlobalRoughnessMultiplier);
            grbOptional.Controls.Add(fncGlobalDemandMultiplier);
            grbOptional.Name = "grbOptional";
            grbOptional.TabStop = false;
            // 
            // fncGlobalRoughnessMultiplier
            // 
            resources.ApplyResources(fncGlobalRoughnessMultiplier, "fncGlobalRoughnessMultiplier");
            fncGlobalRoughnessMultiplier.Max = double.MaxValue;
            fncGlobalRoughnessMultiplier.Min = double.MinValue;
            this.fncGlobalRoughnessMultiplier.Name = "fncGlobalRoughnessMultiplier";
            fncGlobalRoughnessMultiplier.Value = null;
            // 
            // fncGlobalDemandMultiplier
            // 
            resources.ApplyResources(fncGlobalDemandMultiplier, "fncGlobalDemandMultiplier");
            fncGlobalDemandMultiplier.Max = double.MaxValue;
            fncGlobalDemandMultiplier.Min = double.MinValue;
            this.fncGlobalDemandMultiplier.Name = "fncGlobalDemandMultiplier";
            fncGlobalDemandMultiplier.Value = null;
            // 
            // grbSimulation
            // 
            resources.ApplyResources(grbSimulation, "grbSimulation");
            grbSimulation.Controls.Add(ftcPatternTimeStep);
            grbSimulation.Controls.Add(ftcReportStartTime);
            grbSimulation.Controls.Add(ftcReportTimeStep);
            grbSimulation.Controls.Add(ftcQualityTimeStep);
            grbSimulation.Controls.Add(ftcHydraulicTimeStep);
            grbSimulation.Controls.Add(ftcStartClockTime);
            grbSimulation.Controls.Add(ftcTotalDuration);
            grbSimulation.Controls.Add(grbOptions);
            grbSimulation.Controls.Add(lblStatusReport);
            grbSimulation.Controls.Add(lblStartClockTime);
            grbSimulation.Controls.Add(txtDescription);
            grbSimulation.Controls.Add(lblSimulationType);
            grbSimulation.Controls.Add(txtResultFileName);
            grbSimulation.Controls.Add(lblDescription);
            grbSimulation.Controls.Add(lblResultFileName);
            grbSimulation.Controls.Add(lblTotalDuration);
            grbSimulation.Controls.Add(lblHydraulicTimeStep);
            grbSimulation.Controls.Add(lblQualityTimeStep);
            grbSimulation.Controls.Add(lblPatternTimeStep);
            grbSimulation.Controls.Add(lblReportTimeStep);
            grbSimulation.Controls.Add(lblReportStartTime);
            grbSimulation.Controls.Add(fdcSimulationType);
            grbSimulation.Controls.Add(fdcQualityTimeStep);
            grbSimulation.Controls.Add(fdcHydraulicTimeStep);
            grbSimulation.Controls.Add(fdcTotalDuration);
            grbSimulation.Controls.Add(fdcReportStartTime);
            grbSimulation.Controls.Add(fdcReportTimeStep);
            grbSimulation.Controls.Add(fdcStatusReport);
            grbSimulation.Name = "grbSimulation";
            grbSimulation.TabStop = false;
            // 
            // ftcPatternTimeStep
            // 
            this.ftcPatternTimeStep.EpanetTime = FOGEpanetTimeControl.EpanetTimeFormat.FullTimeFormat;
            this.ftcPatternTimeStep.IsDuration = true;
            resources.ApplyResources(ftcPatternTimeStep, "ftcPatternTimeStep");
            this.ftcPatternTimeStep.Name = "ftcPatternTimeStep";
            // 
            // ftcReportStartTime
            // 
            this.ftcReportStartTime.IsDuration = true;
            resources.ApplyResources(ftcReportStartTime, "ftcReportStartTime");
            this.ftcReportStartTime.Name = "ftcReportStartTime";
            // 
            // ftcReportTimeStep
            // 
            this.ftcReportTimeStep.IsDuration = true;
            resources.ApplyResources(ftcReportTimeStep, "ftcReportTimeStep");
            this.ftcReportTimeStep.Name = "ftcReportTimeStep";
            // 
            // ftcQualityTimeStep
            // 
            this.ftcQualityTimeStep.IsDuration = true;
            resources.ApplyResources(ftcQualityTimeStep, "ftcQualityTimeStep");
            this.ftcQualityTimeStep.Name = "ftcQualityTimeStep";
            // 
            // ftcHydraulicTimeStep
            // 
            this.ftcHydraulicTimeStep.IsDuration = true;
            resources.ApplyResources(ftcHydraulicTimeStep, "ftcHydraulicTimeStep");
            this.ftcHydraulicTimeStep.Name = "ftcHydraulicTimeStep";
            // 
            // ftcStartClockTime
            // 
            this.ftcStartClockTime.EpanetTime = FOGEpanetTimeControl.EpanetTimeFormat.FullTimeFormat;
            resources.ApplyResources(ftcStartClockTime, "ftcStartClockTime");
            this.ftcStartClockTime.Name = "ftcStartClockTime";
            // 
            // ftcTotalDuration
            // 
            this.ftcTotalDuration.IsDuration = true;
            resources.ApplyResources(ftcTotalDuration, "ftcTotalDuration");
            this.ftcTotalDuration.Name = "ftcTotalDuration";
            // 
            // grbOptions
            // 
            grbOptions.Controls.Add(chkImportStatisticsTabularData);
            grbOptions.Controls.Add(chkCurrentTabularData);
            grbOptions.Controls.Add(chbShowSettings);
            grbOptions.Controls.Add(chbOpenStatusReport);
            grbOptions.Controls.Add(chbQualityReaction);
            grbOptions.Controls.Add(chbHydraulicEnergy);
            resources.ApplyResources(grbOptions, "grbOptions");
            grbOptions.Name = "grbOptions";
            grbOptions.TabStop = false;
            // 
            // chkImportStatisticsTabularData
            // 
            resources.ApplyResources(chkImportStatisticsTabularData, "chkImportStatisticsTabularData");
            chkImportStatisticsTabularData.Checked = true;
            chkImportStatisticsTabularData.CheckState = System.Windows.Forms.CheckState.Checked;
            chkImportStatisticsTabularData.Name = "chkImportStatisticsTabularData";
            chkImportStatisticsTabularData.UseVisualStyleBackColor = true;
            // 
            // chkCurrentTabularData
            // 
            resources.ApplyResources(chkCurrentTabularData, "chkCurrentTabularData");
            chkCurrentTabularData.Name = "chkCurrentTabularData";
            chkCurrentTabularData.UseVisualStyleBackColor = true;
            // 
            // chbShowSettings
            // 
            resources.ApplyResources(chbShowSettings, "chbShowSettings");
            chbShowSettings.Checked = true;
            chbShowSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            chbShowSettings.Name = "chbShowSettings";
            chbShowSettings.UseVisualStyleBackColor = true;
            chbShowSettings.CheckedChanged += new System.EventHandler(chbShowSettings_CheckedChanged);
            // 
            // chbOpenStatusReport
            // 
            resources.ApplyResources(chbOpenStatusReport, "chbOpenStatusReport");
            chbOpenStatusReport.Checked = true;
            chbOpenStatusReport.CheckState = System.Windows.Forms.CheckState.Checked;
            chbOpenStatusReport.Name = "chbOpenStatusReport";
            chbOpenStatusReport.UseVisualStyleBackColor = true;
            // 
            // chbQualityReaction
            // 
            resources.ApplyResources(chbQualityReaction, "chbQualityReaction");
            chbQualityReaction.Name = "chbQualityReaction";
            chbQualityReaction.UseVisualStyleBackColor = true;
            // 
            // chbHydraulicEnergy
            // 
            resources.ApplyResources(chbHydraulicEnergy, "chbHydraulicEnergy");
            chbHydraulicEnergy.Checked = true;
            chbHydraulicEnergy.CheckState = System.Windows.Forms.CheckState.Checked;
            chbHydraulicEnergy.Name = "chbHydraulicEnergy";
            chbHydraulicEnergy.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            resources.ApplyResources(txtDescription, "txtDescription");
            txtDescription.Name = "txtDescription";
            // 
            // txtResultFileName
            // 
            resources.ApplyResources(txtResultFileName, "txtResultFileName");
            txtResultFileName.Name = "txtResultFileName";
            txtResultFileName.TextChanged += new System.EventHandler(txtResultFileName_TextChanged);
            // 
            // fdcSimulationType
            // 
            this.fdcSimulationType.CanNullValue = false;
            this.fdcSimulationType.Domain = null;
            this.fdcSimulationType.DomainNamesFilter = null;
            this.fdcSimulationType.DomainValuesFilter = null;
            this.fdcSimulationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcSimulationType.FormattingEnabled = true;
            resources.ApplyResources(fdcSimulationType, "fdcSimulationType");
            this.fdcSimulationType.MaxViewNames = ((byte)(8));
            this.fdcSimulationType.Name = "fdcSimulationType";
            this.fdcSimulationType.SelectedDomainIndex = -1;
            this.fdcSimulationType.SelectedDomainName = null;
            this.fdcSimulationType.SelectedDomainValue = null;
            this.fdcSimulationType.SelectedIndexChanged += new System.EventHandler(this.fdcSimulationType_SelectedIndexChanged);
            // 
            // fdcQualityTimeStep
            // 
            this.fdcQualityTimeStep.CanNullValue = false;
            this.fdcQualityTimeStep.Domain = null;
            this.fdcQualityTimeStep.DomainNamesFilter = null;
            this.fdcQualityTimeStep.DomainValuesFilter = null;
            this.fdcQualityTimeStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcQualityTimeStep.FormattingEnabled = true;
            resources.ApplyResources(fdcQualityTimeStep, "fdcQualityTimeStep");
            this.fdcQualityTimeStep.MaxViewNames = ((byte)(8));
            this.fdcQualityTimeStep.Name = "fdcQualityTimeStep";
            this.fdcQualityTimeStep.SelectedDomainIndex = -1;
            this.fdcQualityTimeStep.SelectedDomainName = null;
            this.fdcQualityTimeStep.SelectedDomainValue = null;
            // 
            // fdcHydraulicTimeStep
            // 
            this.fdcHydraulicTimeStep.CanNullValue = false;
            this.fdcHydraulicTimeStep.Domain = null;
            this.fdcHydraulicTimeStep.DomainNamesFilter = null;
            this.fdcHydraulicTimeStep.DomainValuesFilter = null;
            this.fdcHydraulicTimeStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcHydraulicTimeStep.FormattingEnabled = true;
            resources.ApplyResources(fdcHydraulicTimeStep, "fdcHydraulicTimeStep");
            this.fdcHydraulicTimeStep.MaxViewNames = ((byte)(8));
            this.fdcHydraulicTimeStep.Name = "fdcHydraulicTimeStep";
            this.fdcHydraulicTimeStep.SelectedDomainIndex = -1;
            this.fdcHydraulicTimeStep.SelectedDomainName = null;
            this.fdcHydraulicTimeStep.SelectedDomainValue = null;
            // 
            // fdcTotalDuration
            // 
            this.fdcTotalDuration.CanNullValue = false;
            this.fdcTotalDuration.Domain = null;
            this.fdcTotalDuration.DomainNamesFilter = null;
            this.fdcTotalDuration.DomainValuesFilter = null;
            this.fdcTotalDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcTotalDuration.FormattingEnabled = true;
            resources.ApplyResources(fdcTotalDuration, "fdcTotalDuration");
            this.fdcTotalDuration.MaxViewNames = ((byte)(8));
            this.fdcTotalDuration.Name = "fdcTotalDuration";
            this.fdcTotalDuration.SelectedDomainIndex = -1;
            this.fdcTotalDuration.SelectedDomainName = null;
            this.fdcTotalDuration.SelectedDomainValue = null;
            // 
            // fdcReportStartTime
            // 
            this.fdcReportStartTime.CanNullValue = false;
            this.fdcReportStartTime.Domain = null;
            this.fdcReportStartTime.DomainNamesFilter = null;
            this.fdcReportStartTime.DomainValuesFilter = null;
            this.fdcReportStartTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcReportStartTime.FormattingEnabled = true;
            resources.ApplyResources(fdcReportStartTime, "fdcReportStartTime");
            this.fdcReportStartTime.MaxViewNames = ((byte)(8));
            this.fdcReportStartTime.Name = "fdcReportStartTime";
            this.fdcReportStartTime.SelectedDomainIndex = -1;
            this.fdcReportStartTime.SelectedDomainName = null;
            this.fdcReportStartTime.SelectedDomainValue = null;
            // 
            // fdcReportTimeStep
            // 
            this.fdcReportTimeStep.CanNullValue = false;
            this.fdcReportTimeStep.Domain = null;
            this.fdcReportTimeStep.DomainNamesFilter = null;
            this.fdcReportTimeStep.DomainValuesFilter = null;
            this.fdcReportTimeStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcReportTimeStep.FormattingEnabled = true;
            resources.ApplyResources(fdcReportTimeStep, "fdcReportTimeStep");
            this.fdcReportTimeStep.MaxViewNames = ((byte)(8));
            this.fdcReportTimeStep.Name = "fdcReportTimeStep";
            this.fdcReportTimeStep.SelectedDomainIndex = -1;
            this.fdcReportTimeStep.SelectedDomainName = null;
            this.fdcReportTimeStep.SelectedDomainValue = null;
            // 
            // fdcStatusReport
            // 
            this.fdcStatusReport.CanNullValue = false;
            this.fdcStatusReport.Domain = null;
            this.fdcStatusReport.DomainNamesFilter = null;
            this.fdcStatusReport.DomainValuesFilter = null;
            this.fdcStatusReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcStatusReport.FormattingEnabled = true;
            resources.ApplyResources(fdcStatusReport, "fdcStatusReport");
            this.fdcStatusReport.MaxViewNames = ((byte)(8));
            this.fdcStatusReport.Name = "fdcStatusReport";
            this.fdcStatusReport.SelectedDomainIndex = -1;
            this.fdcStatusReport.SelectedDomainName = null;
            this.fdcStatusReport.SelectedDomainValue = null;
            // 
            // btnStartSimulation
            // 
            resources.ApplyResources(btnStartSimulation, "btnStartSimulation");
            btnStartSimulation.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnStartSimulation.Name = "btnStartSimulation";
            btnStartSimulation.UseVisualStyleBackColor = true;
            btnStartSimulation.Click += new System.EventHandler(btnStartSimulation_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // grbSettings
            // 
            resources.ApplyResources(grbSettings, "grbSettings");
            grbSettings.Controls.Add(tbcSimulationSettings);
            grbSettings.Name = "grbSettings";
            grbSettings.TabStop = false;
            // 
            // tbcSimulationSettings
            // 
            resources.ApplyResources(tbcSimulationSettings, "tbcSimulationSettings");
            tbcSimulationSettings.Controls.Add(tabHydraulicEnergy);
            tbcSimulationSettings.Controls.Add(tabQualityReactions);
            tbcSimulationSettings.Controls.Add(tabResultReport);
            tbcSimulationSettings.Controls.Add(tabCapacityFireflow);
            tbcSimulationSettings.Multiline = true;
            tbcSimulationSettings.Name = "tbcSimulationSettings";
            tbcSimulationSettings.SelectedIndex = 0;
            // 
            // tabHydraulicEnergy
            // 
            tabHydraulicEnergy.Controls.Add(grbHydraulic);
            tabHydraulicEnergy.Controls.Add(grbEnergy);
            resources.ApplyResources(tabHydraulicEnergy, "tabHydraulicEnergy");
            tabHydraulicEnergy.Name = "tabHydraulicEnergy";
            tabHydraulicEnergy.UseVisualStyleBackColor = true;
            // 
            // grbHydraulic
            // 
            grbHydraulic.Controls.Add(tfcDefaultPattern);
            grbHydraulic.Controls.Add(lblEmitterExponent);
            grbHydraulic.Controls.Add(lblDefaultPattern);
            grbHydraulic.Controls.Add(lblUnbalanced);
            grbHydraulic.Controls.Add(lblAccuracy);
            grbHydraulic.Controls.Add(lblMaximumTrials);
            grbHydraulic.Controls.Add(lblRelativeViscosity);
            grbHydraulic.Controls.Add(lblSpecificGravity);
            grbHydraulic.Controls.Add(lblHeadlossFormula);
            grbHydraulic.Controls.Add(lblFlowUnits);
            grbHydraulic.Controls.Add(fdcUnbalanced);
            grbHydraulic.Controls.Add(fdcHeadlossFormula);
            grbHydraulic.Controls.Add(fdcFlowUnits);
            grbHydraulic.Controls.Add(fncEmitterExponent);
            grbHydraulic.Controls.Add(fncAccuracy);
            grbHydraulic.Controls.Add(fncMaximumTrials);
            grbHydraulic.Controls.Add(fncRelativeViscosity);
            grbHydraulic.Controls.Add(fncSpecificGravity);
            resources.ApplyResources(grbHydraulic, "grbHydraulic");
            grbHydraulic.Name = "grbHydraulic";
            grbHydraulic.TabStop = false;
            // 
            // tfcDefaultPattern
            // 
            this.tfcDefaultPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tfcDefaultPattern.FormattingEnabled = true;
            resources.ApplyResources(tfcDefaultPattern, "tfcDefaultPattern");
            this.tfcDefaultPattern.Name = "tfcDefaultPattern";
            // 
            // fdcUnbalanced
            // 
            this.fdcUnbalanced.CanNullValue = false;
            this.fdcUnbalanced.Domain = null;
            this.fdcUnbalanced.DomainNamesFilter = null;
            this.fdcUnbalanced.DomainValuesFilter = null;
            this.fdcUnbalanced.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcUnbalanced.FormattingEnabled = true;
            resources.ApplyResources(fdcUnbalanced, "fdcUnbalanced");
            this.fdcUnbalanced.MaxViewNames = ((byte)(8));
            this.fdcUnbalanced.Name = "fdcUnbalanced";
            this.fdcUnbalanced.SelectedDomainIndex = -1;
            this.fdcUnbalanced.SelectedDomainName = null;
            this.fdcUnbalanced.SelectedDomainValue = null;
            // 
            // fdcHeadlossFormula
            // 
            this.fdcHeadlossFormula.CanNullValue = false;
            this.fdcHeadlossFormula.Domain = null;
            this.fdcHeadlossFormula.DomainNamesFilter = null;
            this.fdcHeadlossFormula.DomainValuesFilter = null;
            this.fdcHeadlossFormula.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcHeadlossFormula.FormattingEnabled = true;
            resources.ApplyResources(fdcHeadlossFormula, "fdcHeadlossFormula");
            this.fdcHeadlossFormula.MaxViewNames = ((byte)(8));
            this.fdcHeadlossFormula.Name = "fdcHeadlossFormula";
            this.fdcHeadlossFormula.SelectedDomainIndex = -1;
            this.fdcHeadlossFormula.SelectedDomainName = null;
            this.fdcHeadlossFormula.SelectedDomainValue = null;
            // 
            // fdcFlowUnits
            // 
            this.fdcFlowUnits.CanNullValue = false;
            this.fdcFlowUnits.Domain = null;
            this.fdcFlowUnits.DomainNamesFilter = null;
            this.fdcFlowUnits.DomainValuesFilter = null;
            this.fdcFlowUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcFlowUnits.FormattingEnabled = true;
            resources.ApplyResources(fdcFlowUnits, "fdcFlowUnits");
            this.fdcFlowUnits.MaxViewNames = ((byte)(8));
            this.fdcFlowUnits.Name = "fdcFlowUnits";
            this.fdcFlowUnits.SelectedDomainIndex = -1;
            this.fdcFlowUnits.SelectedDomainName = null;
            this.fdcFlowUnits.SelectedDomainValue = null;
            // 
            // fncEmitterExponent
            // 
            resources.ApplyResources(fncEmitterExponent, "fncEmitterExponent");
            this.fncEmitterExponent.Max = double.MaxValue;
            this.fncEmitterExponent.Min = double.MinValue;
            this.fncEmitterExponent.Name = "fncEmitterExponent";
            fncEmitterExponent.Value = null;
            // 
            // fncAccuracy
            // 
            resources.ApplyResources(fncAccuracy, "fncAccuracy");
            this.fncAccuracy.Max = double.MaxValue;
            this.fncAccuracy.Min = double.MinValue;
            this.fncAccuracy.Name = "fncAccuracy";
            fncAccuracy.Value = null;
            // 
            // fncMaximumTrials
            // 
            fncMaximumTrials.DataType = FogNumericControl.NumericType.Integer;
            resources.ApplyResources(fncMaximumTrials, "fncMaximumTrials");
            this.fncMaximumTrials.Max = int.MaxValue;
            this.fncMaximumTrials.Min = int.MinValue;
            this.fncMaximumTrials.Name = "fncMaximumTrials";
            fncMaximumTrials.Value = null;
            // 
            // fncRelativeViscosity
            // 
            resources.ApplyResources(fncRelativeViscosity, "fncRelativeViscosity");
            this.fncRelativeViscosity.Max = double.MaxValue;
            this.fncRelativeViscosity.Min = double.MinValue;
            this.fncRelativeViscosity.Name = "fncRelativeViscosity";
            fncRelativeViscosity.Value = null;
            // 
            // fncSpecificGravity
            // 
            resources.ApplyResources(fncSpecificGravity, "fncSpecificGravity");
            this.fncSpecificGravity.Max = double.MaxValue;
            this.fncSpecificGravity.Min = double.MinValue;
            this.fncSpecificGravity.Name = "fncSpecificGravity";
            fncSpecificGravity.Value = null;
            // 
            // grbEnergy
            // 
            grbEnergy.Controls.Add(tfcPricePattern);
            grbEnergy.Controls.Add(fncDemandCharge);
            grbEnergy.Controls.Add(fncEnergyPricePerKwh);
            grbEnergy.Controls.Add(fncPumpEfficiency);
            grbEnergy.Controls.Add(lblDemandCharge);
            grbEnergy.Controls.Add(lblPricePattern);
            grbEnergy.Controls.Add(lblenergyPricePerKwh);
            grbEnergy.Controls.Add(lblPumpEfficiency);
            resources.ApplyResources(grbEnergy, "grbEnergy");
            grbEnergy.Name = "grbEnergy";
            grbEnergy.TabStop = false;
            // 
            // tfcPricePattern
            // 
            this.tfcPricePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tfcPricePattern.FormattingEnabled = true;
            resources.ApplyResources(tfcPricePattern, "tfcPricePattern");
            this.tfcPricePattern.Name = "tfcPricePattern";
            // 
            // fncDemandCharge
            // 
            resources.ApplyResources(fncDemandCharge, "fncDemandCharge");
            this.fncDemandCharge.Max = double.MaxValue;
            this.fncDemandCharge.Min = double.MinValue;
            this.fncDemandCharge.Name = "fncDemandCharge";
            fncDemandCharge.Value = null;
            // 
            // fncEnergyPricePerKwh
            // 
            resources.ApplyResources(fncEnergyPricePerKwh, "fncEnergyPricePerKwh");
            this.fncEnergyPricePerKwh.Max = double.MaxValue;
            this.fncEnergyPricePerKwh.Min = double.MinValue;
            this.fncEnergyPricePerKwh.Name = "fncEnergyPricePerKwh";
            fncEnergyPricePerKwh.Value = null;
            // 
            // fncPumpEfficiency
            // 
            fncPumpEfficiency.DataType = FogNumericControl.NumericType.Integer;
            resources.ApplyResources(fncPumpEfficiency, "fncPumpEfficiency");
            this.fncPumpEfficiency.Max = int.MaxValue;
            this.fncPumpEfficiency.Min = int.MinValue;
            this.fncPumpEfficiency.Name = "fncPumpEfficiency";
            fncPumpEfficiency.Value = null;
            // 
            // tabQualityReactions
            // 
            tabQualityReactions.Controls.Add(grbReactions);
            tabQualityReactions.Controls.Add(grbQuality);
            resources.ApplyResources(tabQualityReactions, "tabQualityReactions");
            tabQualityReactions.Name = "tabQualityReactions";
            tabQualityReactions.UseVisualStyleBackColor = true;
            // 
            // grbReactions
            // 
            grbReactions.Controls.Add(fdcWallReactionOrder);
            grbReactions.Controls.Add(fncWallCoeffCorrelation);
            grbReactions.Controls.Add(fncLimitingConcentration);
            grbReactions.Controls.Add(fncGlobalWallCoeff);
            grbReactions.Controls.Add(fncGlobalBulkCoeff);
            grbReactions.Controls.Add(lblWallCoeffCorrelation);
            grbReactions.Controls.Add(lblLimitingConcentration);
            grbReactions.Controls.Add(lblGlobalWallCoeff);
            grbReactions.Controls.Add(lblGlobalBulkCoeff);
            grbReactions.Controls.Add(lblWallReactionOrder);
            grbReactions.Controls.Add(lblBulkReactionOrder);
            grbReactions.Controls.Add(fncBulkReactionOrder);
            resources.ApplyResources(grbReactions, "grbReactions");
            grbReactions.Name = "grbReactions";
            grbReactions.TabStop = false;
            // 
            // fdcWallReactionOrder
            // 
            this.fdcWallReactionOrder.CanNullValue = false;
            this.fdcWallReactionOrder.Domain = null;
            this.fdcWallReactionOrder.DomainNamesFilter = null;
            this.fdcWallReactionOrder.DomainValuesFilter = null;
            this.fdcWallReactionOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcWallReactionOrder.FormattingEnabled = true;
            resources.ApplyResources(fdcWallReactionOrder, "fdcWallReactionOrder");
            this.fdcWallReactionOrder.MaxViewNames = ((byte)(8));
            this.fdcWallReactionOrder.Name = "fdcWallReactionOrder";
            this.fdcWallReactionOrder.SelectedDomainIndex = -1;
            this.fdcWallReactionOrder.SelectedDomainName = null;
            this.fdcWallReactionOrder.SelectedDomainValue = null;
            // 
            // fncWallCoeffCorrelation
            // 
            resources.ApplyResources(fncWallCoeffCorrelation, "fncWallCoeffCorrelation");
            this.fncWallCoeffCorrelation.Max = double.MaxValue;
            this.fncWallCoeffCorrelation.Min = double.MinValue;
            this.fncWallCoeffCorrelation.Name = "fncWallCoeffCorrelation";
            fncWallCoeffCorrelation.Value = null;
            // 
            // fncLimitingConcentration
            // 
            resources.ApplyResources(fncLimitingConcentration, "fncLimitingConcentration");
            this.fncLimitingConcentration.Max = double.MaxValue;
            this.fncLimitingConcentration.Min = double.MinValue;
            this.fncLimitingConcentration.Name = "fncLimitingConcentration";
            fncLimitingConcentration.Value = null;
            // 
            // fncGlobalWallCoeff
            // 
            resources.ApplyResources(fncGlobalWallCoeff, "fncGlobalWallCoeff");
            this.fncGlobalWallCoeff.Max = double.MaxValue;
            this.fncGlobalWallCoeff.Min = double.MinValue;
            this.fncGlobalWallCoeff.Name = "fncGlobalWallCoeff";
            fncGlobalWallCoeff.Value = null;
            // 
            // fncGlobalBulkCoeff
            // 
            resources.ApplyResources(fncGlobalBulkCoeff, "fncGlobalBulkCoeff");
            this.fncGlobalBulkCoeff.Max = double.MaxValue;
            this.fncGlobalBulkCoeff.Min = double.MinValue;
            this.fncGlobalBulkCoeff.Name = "fncGlobalBulkCoeff";
            fncGlobalBulkCoeff.Value = null;
            // 
            // fncBulkReactionOrder
            // 
            fncBulkReactionOrder.DataType = FogNumericControl.NumericType.Integer;
            resources.ApplyResources(fncBulkReactionOrder, "fncBulkReactionOrder");
            this.fncBulkReactionOrder.Max = int.MaxValue;
            this.fncBulkReactionOrder.Min = int.MinValue;
            this.fncBulkReactionOrder.Name = "fncBulkReactionOrder";
            fncBulkReactionOrder.Value = null;
            // 
            // grbQuality
            // 
            grbQuality.Controls.Add(fncQualityTolerance);
            grbQuality.Controls.Add(fncRelativeDiffusivity);
            grbQuality.Controls.Add(grbTraceNode);
            grbQuality.Controls.Add(lblQualityTolerance);
            grbQuality.Controls.Add(lblRelativeDiffusivity);
            grbQuality.Controls.Add(lblMassUnits);
            grbQuality.Controls.Add(lblParameter);
            grbQuality.Controls.Add(fdcMassUnits);
            grbQuality.Controls.Add(fdcParameter);
            resources.ApplyResources(grbQuality, "grbQuality");
            grbQuality.Name = "grbQuality";
            grbQuality.TabStop = false;
            // 
            // fncQualityTolerance
            // 
            resources.ApplyResources(fncQualityTolerance, "fncQualityTolerance");
            this.fncQualityTolerance.Max = double.MaxValue;
            this.fncQualityTolerance.Min = double.MinValue;
            this.fncQualityTolerance.Name = "fncQualityTolerance";
            this.fncQualityTolerance.Tag = "Tolerance";
            fncQualityTolerance.Value = null;
            // 
            // fncRelativeDiffusivity
            // 
            resources.ApplyResources(fncRelativeDiffusivity, "fncRelativeDiffusivity");
            this.fncRelativeDiffusivity.Max = double.MaxValue;
            this.fncRelativeDiffusivity.Min = double.MinValue;
            this.fncRelativeDiffusivity.Name = "fncRelativeDiffusivity";
            fncRelativeDiffusivity.Value = null;
            // 
            // grbTraceNode
            // 
            grbTraceNode.Controls.Add(btnSelectNode);
            grbTraceNode.Controls.Add(txtJunctionNodeID);
            grbTraceNode.Controls.Add(btnShowNode);
            grbTraceNode.Controls.Add(lblJunctionNodeID);
            resources.ApplyResources(grbTraceNode, "grbTraceNode");
            grbTraceNode.Name = "grbTraceNode";
            grbTraceNode.TabStop = false;
            // 
            // btnSelectNode
            // 
            resources.ApplyResources(btnSelectNode, "btnSelectNode");
            this.btnSelectNode.ImageList = this.imageList1;
            this.btnSelectNode.Name = "btnSelectNode";
            this.btnSelectNode.UseCompatibleTextRendering = true;
            this.btnSelectNode.UseVisualStyleBackColor = true;
            this.btnSelectNode.CheckedChanged += new System.EventHandler(this.btnSelectNode_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "find.png");
            this.imageList1.Images.SetKeyName(1, "select.png");
            // 
            // txtJunctionNodeID
            // 
            resources.ApplyResources(txtJunctionNodeID, "txtJunctionNodeID");
            this.txtJunctionNodeID.Name = "txtJunctionNodeID";
            this.txtJunctionNodeID.TextChanged += new System.EventHandler(this.txtJunctionNodeID_TextChanged);
            // 
            // btnShowNode
            // 
            resources.ApplyResources(btnShowNode, "btnShowNode");
            this.btnShowNode.ImageList = this.imageList1;
            this.btnShowNode.Name = "btnShowNode";
            this.btnShowNode.UseVisualStyleBackColor = true;
            this.btnShowNode.Click += new System.EventHandler(this.btnShowNode_Click);
            // 
            // fdcMassUnits
            // 
            this.fdcMassUnits.CanNullValue = false;
            this.fdcMassUnits.Domain = null;
            this.fdcMassUnits.DomainNamesFilter = null;
            this.fdcMassUnits.DomainValuesFilter = null;
            this.fdcMassUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcMassUnits.FormattingEnabled = true;
            resources.ApplyResources(fdcMassUnits, "fdcMassUnits");
            this.fdcMassUnits.MaxViewNames = ((byte)(8));
            this.fdcMassUnits.Name = "fdcMassUnits";
            this.fdcMassUnits.SelectedDomainIndex = -1;
            this.fdcMassUnits.SelectedDomainName = null;
            this.fdcMassUnits.SelectedDomainValue = null;
            // 
            // fdcParameter
            // 
            this.fdcParameter.CanNullValue = false;
            this.fdcParameter.Domain = null;
            this.fdcParameter.DomainNamesFilter = null;
            this.fdcParameter.DomainValuesFilter = null;
            this.fdcParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            resources.ApplyResources(fdcParameter, "fdcParameter");
            this.fdcParameter.FormattingEnabled = true;
            this.fdcParameter.MaxViewNames = ((byte)(8));
            this.fdcParameter.Name = "fdcParameter";
            this.fdcParameter.SelectedDomainIndex = -1;
            this.fdcParameter.SelectedDomainName = null;
            this.fdcParameter.SelectedDomainValue = null;
            // 
            // tabResultReport
            // 
            tabResultReport.Controls.Add(grbSaveResultTextReport);
            tabResultReport.Controls.Add(grbResultPresentation);
            resources.ApplyResources(tabResultReport, "tabResultReport");
            tabResultReport.Name = "tabResultReport";
            tabResultReport.UseVisualStyleBackColor = true;
            // 
            // grbSaveResultTextReport
            // 
            grbSaveResultTextReport.Controls.Add(chbFullReport);
            grbSaveResultTextReport.Controls.Add(chbReaction);
            grbSaveResultTextReport.Controls.Add(chbEnergy);
            resources.ApplyResources(grbSaveResultTextReport, "grbSaveResultTextReport");
            grbSaveResultTextReport.Name = "grbSaveResultTextReport";
            grbSaveResultTextReport.TabStop = false;
            // 
            // chbFullReport
            // 
            resources.ApplyResources(chbFullReport, "chbFullReport");
            chbFullReport.Name = "chbFullReport";
            chbFullReport.UseVisualStyleBackColor = true;
            // 
            // chbReaction
            // 
            resources.ApplyResources(chbReaction, "chbReaction");
            chbReaction.Checked = true;
            chbReaction.CheckState = System.Windows.Forms.CheckState.Checked;
            chbReaction.Name = "chbReaction";
            chbReaction.UseVisualStyleBackColor = true;
            // 
            // chbEnergy
            // 
            resources.ApplyResources(chbEnergy, "chbEnergy");
            chbEnergy.Checked = true;
            chbEnergy.CheckState = System.Windows.Forms.CheckState.Checked;
            chbEnergy.Name = "chbEnergy";
            chbEnergy.UseVisualStyleBackColor = true;
            // 
            // grbResultPresentation
            // 
            grbResultPresentation.Controls.Add(grbAfterComputation);
            grbResultPresentation.Controls.Add(grbDecimalNumber);
            resources.ApplyResources(grbResultPresentation, "grbResultPresentation");
            grbResultPresentation.Name = "grbResultPresentation";
            grbResultPresentation.TabStop = false;
            // 
            // grbAfterComputation
            // 
            grbAfterComputation.Controls.Add(lblNodeParam);
            grbAfterComputation.Controls.Add(lblLinkParam);
            grbAfterComputation.Controls.Add(fdcLinkParameter);
            grbAfterComputation.Controls.Add(fdcNodeParameter);
            resources.ApplyResources(grbAfterComputation, "grbAfterComputation");
            grbAfterComputation.Name = "grbAfterComputation";
            grbAfterComputation.TabStop = false;
            // 
            // fdcLinkParameter
            // 
            this.fdcLinkParameter.CanNullValue = false;
            this.fdcLinkParameter.Domain = null;
            this.fdcLinkParameter.DomainNamesFilter = null;
            this.fdcLinkParameter.DomainValuesFilter = null;
            this.fdcLinkParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcLinkParameter.FormattingEnabled = true;
            resources.ApplyResources(fdcLinkParameter, "fdcLinkParameter");
            this.fdcLinkParameter.MaxViewNames = ((byte)(8));
            this.fdcLinkParameter.Name = "fdcLinkParameter";
            this.fdcLinkParameter.SelectedDomainIndex = -1;
            this.fdcLinkParameter.SelectedDomainName = null;
            this.fdcLinkParameter.SelectedDomainValue = null;
            // 
            // fdcNodeParameter
            // 
            this.fdcNodeParameter.CanNullValue = false;
            this.fdcNodeParameter.Domain = null;
            this.fdcNodeParameter.DomainNamesFilter = null;
            this.fdcNodeParameter.DomainValuesFilter = null;
            this.fdcNodeParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fdcNodeParameter.FormattingEnabled = true;
            resources.ApplyResources(fdcNodeParameter, "fdcNodeParameter");
            this.fdcNodeParameter.MaxViewNames = ((byte)(8));
            this.fdcNodeParameter.Name = "fdcNodeParameter";
            this.fdcNodeParameter.SelectedDomainIndex = -1;
            this.fdcNodeParameter.SelectedDomainName = null;
            this.fdcNodeParameter.SelectedDomainValue = null;
            // 
            // grbDecimalNumber
            // 
            grbDecimalNumber.Controls.Add(grbLinkParameters);
            grbDecimalNumber.Controls.Add(grbNodeParameters);
            resources.ApplyResources(grbDecimalNumber, "grbDecimalNumber");
            grbDecimalNumber.Name = "grbDecimalNumber";
            grbDecimalNumber.TabStop = false;
            // 
            // grbLinkParameters
            // 
            grbLinkParameters.Controls.Add(lblUnitHeadloss);
            grbLinkParameters.Controls.Add(nudUnitHeadloss);
            grbLinkParameters.Controls.Add(lblLinkQuality);
            grbLinkParameters.Controls.Add(lblFlow);
            grbLinkParameters.Controls.Add(lblReactionRate);
            grbLinkParameters.Controls.Add(nudFlow);
            grbLinkParameters.Controls.Add(lblVelocity);
            grbLinkParameters.Controls.Add(nudVelocity);
            grbLinkParameters.Controls.Add(nudReactionRate);
            grbLinkParameters.Controls.Add(nudLinkQuality);
            resources.ApplyResources(grbLinkParameters, "grbLinkParameters");
            grbLinkParameters.Name = "grbLinkParameters";
            grbLinkParameters.TabStop = false;
            // 
            // nudUnitHeadloss
            // 
            resources.ApplyResources(nudUnitHeadloss, "nudUnitHeadloss");
            this.nudUnitHeadloss.Name = "nudUnitHeadloss";
            this.nudUnitHeadloss.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // nudFlow
            // 
            resources.ApplyResources(nudFlow, "nudFlow");
            this.nudFlow.Name = "nudFlow";
            this.nudFlow.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // nudVelocity
            // 
            resources.ApplyResources(nudVelocity, "nudVelocity");
            this.nudVelocity.Name = "nudVelocity";
            this.nudVelocity.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // nudReactionRate
            // 
            resources.ApplyResources(nudReactionRate, "nudReactionRate");
            this.nudReactionRate.Name = "nudReactionRate";
            // 
            // nudLinkQuality
            // 
            resources.ApplyResources(nudLinkQuality, "nudLinkQuality");
            this.nudLinkQuality.Name = "nudLinkQuality";
            // 
            // grbNodeParameters
            // 
            grbNodeParameters.Controls.Add(lblNodeQuality);
            grbNodeParameters.Controls.Add(lblHead);
            grbNodeParameters.Controls.Add(lblPressure);
            grbNodeParameters.Controls.Add(lblDemand);
            grbNodeParameters.Controls.Add(nudNodeQuality);
            grbNodeParameters.Controls.Add(nudHead);
            grbNodeParameters.Controls.Add(nudPressure);
            grbNodeParameters.Controls.Add(nudDemand);
            resources.ApplyResources(grbNodeParameters, "grbNodeParameters");
            grbNodeParameters.Name = "grbNodeParameters";
            grbNodeParameters.TabStop = false;
            // 
            // nudNodeQuality
            // 
            resources.ApplyResources(nudNodeQuality, "nudNodeQuality");
            this.nudNodeQuality.Name = "nudNodeQuality";
            // 
            // nudHead
            // 
            resources.ApplyResources(nudHead, "nudHead");
            this.nudHead.Name = "nudHead";
            // 
            // nudPressure
            // 
            resources.ApplyResources(nudPressure, "nudPressure");
            this.nudPressure.Name = "nudPressure";
            // 
            // nudDemand
            // 
            resources.ApplyResources(nudDemand, "nudDemand");
            this.nudDemand.Name = "nudDemand";
            this.nudDemand.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // tabCapacityFireflow
            // 
            tabCapacityFireflow.Controls.Add(chbCalculateResidualPressure);
            tabCapacityFireflow.Controls.Add(chbResidualPressure);
            tabCapacityFireflow.Controls.Add(lblFlowInterval);
            tabCapacityFireflow.Controls.Add(lblMaximumFlowToTest);
            tabCapacityFireflow.Controls.Add(lblDesignPressure);
            tabCapacityFireflow.Controls.Add(numFlowInterval);
            tabCapacityFireflow.Controls.Add(numResidualPressure);
            tabCapacityFireflow.Controls.Add(numMaximumFlowToTest);
            tabCapacityFireflow.Controls.Add(numDesignPressure);
            tabCapacityFireflow.Controls.Add(fdcNodesToCheckCapacity);
            tabCapacityFireflow.Controls.Add(lblNodeToCheckCapacity);
            resources.ApplyResources(tabCapacityFireflow, "tabCapacityFireflow");
            tabCapacityFireflow.Name = "tabCapacityFireflow";
            tabCapacityFireflow.UseVisualStyleBackColor = true;
            // 
            // chbCalculateResidualPressure
            // 
            resources.ApplyResources(chbCalculateResidualPressure, "chbCalculateResidualPressure");
            chbCalculateResidualPressure.Name = "chbCalculateResidualPressure";
            chbCalculateResidualPressure.UseVisualStyleBackColor = true;
            // 
            // chbResidualPressure
            // 
            resources.ApplyResources(chbResidualPressure, "chbResidualPressure");
            chbResidualPressure.Name = "chbResidualPressure";
            chbResidualPressure.UseVisualStyleBackColor = true;
            // 
            // numFlowInterval
            // 
            resources.ApplyResources(numFlowInterval, "numFlowInterval");
            numFlowInterval.Max = double.MaxValue;
            numFlowInterval.Min = double.MinValue;
            numFlowInterval.Name = "numFlowInterval";
            numFlowInterval.Value = null;
            // 
            // numResidualPressure
            // 
            resources.ApplyResources(numResidualPressure, "numResidualPressure");
            numResidualPressure.Max = double.MaxValue;
            numResidualPressure.Min = double.MinValue;
            numResidualPressure.Name = "numResidualPressure";
            numResidualPressure.Value = null;
            // 
            // numMaximumFlowToTest
            // 
            resources.ApplyResources(numMaximumFlowToTest, "numMaximumFlowToTest");
            numMaximumFlowToTest.Max = double.MaxValue;
            numMaximumFlowToTest.Min = double.MinValue;
            numMaximumFlowToTest.Name = "numMaximumFlowToTest";
            numMaximumFlowToTest.Value = null;
            // 
            // numDesignPressure
            // 
            resources.ApplyResources(numDesignPressure, "numDesignPressure");
            numDesignPressure.Max = double.MaxValue;
            numDesignPressure.Min = double.MinValue;
            numDesignPressure.Name = "numDesignPressure";
            numDesignPressure.Value = null;
            // 
            // fdcNodesToCheckCapacity
            // 
            fdcNodesToCheckCapacity.CanNullValue = false;
            fdcNodesToCheckCapacity.Domain = null;
            fdcNodesToCheckCapacity.DomainNamesFilter = null;
            fdcNodesToCheckCapacity.DomainValuesFilter = null;
            fdcNodesToCheckCapacity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            fdcNodesToCheckCapacity.FormattingEnabled = true;
            resources.ApplyResources(fdcNodesToCheckCapacity, "fdcNodesToCheckCapacity");
            fdcNodesToCheckCapacity.MaxViewNames = ((byte)(8));
            fdcNodesToCheckCapacity.Name = "fdcNodesToCheckCapacity";
            fdcNodesToCheckCapacity.SelectedDomainIndex = -1;
            fdcNodesToCheckCapacity.SelectedDomainName = null;
            fdcNodesToCheckCapacity.SelectedDomainValue = null;
            fdcNodesToCheckCapacity.SelectedIndexChanged += new EventHandler(fdcSimulationType_SelectedIndexChanged);
            // 
            // EpanetSimulationSettingsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.grbOptional);
            this.Controls.Add(this.grbSimulation);
            this.Controls.Add(this.btnStartSimulation);
            this.Controls.Add(this.grbSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EpanetSimulationSettingsDialog";
            grbOptional.ResumeLayout(false);
            grbOptional.PerformLayout();
            grbSimulation.ResumeLayout(false);
            grbSimulation.PerformLayout();
            grbOptions.ResumeLayout(false);
            grbOptions.PerformLayout();
            grbSettings.ResumeLayout(false);
            tbcSimulationSettings.ResumeLayout(false);
            tabHydraulicEnergy.ResumeLayout(false);
            grbHydraulic.ResumeLayout(false);
            grbHydraulic.PerformLayout();
            grbEnergy.ResumeLayout(false);
            grbEnergy.PerformLayout();
            tabQualityReactions.ResumeLayout(false);
            grbReactions.ResumeLayout(false);
            grbReactions.PerformLayout();
            grbQuality.ResumeLayout(false);
            grbQuality.PerformLayout();
            grbTraceNode.ResumeLayout(false);
            grbTraceNode.PerformLayout();
            tabResultReport.ResumeLayout(false);
            grbSaveResultTextReport.ResumeLayout(false);
            grbSaveResultTextReport.PerformLayout();
            grbResultPresentation.ResumeLayout(false);
            grbAfterComputation.ResumeLayout(false);
            grbAfterComputation.PerformLayout();
            grbDecimalNumber.ResumeLayout(false);
            grbLinkParameters.ResumeLayout(false);
            grbLinkParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudUnitHeadloss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudVelocity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudReactionRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudLinkQuality)).EndInit();
            grbNodeParameters.ResumeLayout(false);
            grbNodeParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudNodeQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudHead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudPressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nudDemand)).EndInit();
            tabCapacityFireflow.ResumeLayout(false);
            tabCapacityFireflow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

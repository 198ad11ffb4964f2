using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FOG.Project.FOG4Epanet
{
    internal static class FOGEpanetUtils
    {
        #region DLL Documention

        //function prototype:
        //int  DLLEXPORT ENepanet(char* f1, char* f2, char* f3, void (*pviewprog) (char *));
        //ENepanet() runs an entire EPANET simulation.
        //Parameters : Type Description
        //f1: char Name of an EPANET formatted text file containing hydraulic and water quality data.
        //f2: char Name of a text file to which a hydraulic status report will be written.
        //f3: char Name of the binary output file to which hydraulic and water quality results will be written.
        //pviewprog: function pointer Name of a function that passes text messages about simulation progress back to the calling program.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: If the f2 parameter is not used then the function should be called with the f2 argument as an empty string (""). Text is passed back by pviewprog for displaying calculation status. If no function is needed then can pass NULL as a second argument.
        [DllImport("Epanet2.dll", EntryPoint = "ENepanet", CallingConvention = CallingConvention.StdCall)]
        public static extern int RunCompleteSimulation(string inputFileName, string reportFileName, string outputFileName,
            ProgressMessageCallback callback);

        //function prototype:
        //int  DLLEXPORT ENopen(char* f1, char* f2, char* f3);
        //ENopen() opens the Toolkit to analyze a particular distribution system. It should be called after the network's data input file has been created and before any of the other Toolkit functions are called.
        //Parameters : Type Description
        //f1 : char Name of an EPANET formatted text file containing hydraulic and water quality data.
        //f2 : char Name of a text file to which a hydraulic/quality status report will be written.
        //f3 : char Name of the binary output file to which hydraulic/quality results will be written.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: If not used then the f2 argument should be an empty string (""), while the f3 argument should in fact be NULL.
        [DllImport("Epanet2.dll", EntryPoint = "ENopen", CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenToolkit(string inputFileName, string reportFileName, string outputFileName);

        //int  DLLEXPORT ENclose();
        //ENclose() Toolkit functionclears data structures from the previous opened network and closes all files.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: called when done with the Toolkit functions so that the memory used by EPANET's internal data structures can be reclaimed.
        [DllImport("Epanet2.dll", EntryPoint = "ENclose", CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseToolkit();

        //int  DLLEXPORT ENgetnodeindex(char *id, int *index);
        //ENgetnodeindex() retrieves the index of a node with a specific ID.
        //Parameters: Type Description
        //id: char* the ID name of the node
        //index: int* the node's index (the first node has an index of 1).
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The ID name and index value are the ones used in the original EPANET network input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetnodeindex", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetNodeIndex(string id, out int index);

        //int  DLLEXPORT ENgetnodeid(int index, char *id);
        //ENgetnodeid() retrieves the ID name of a node with a specific index.
        //Parameters: Type Description
        //index: int* the node's index (the first node has an index of 1).
        //id: char* the ID name of the node
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function is useful since the ID naame of a node is needed to specify demand pattern for Toolkit functions. The ID name and index value are the ones used in the original EPANET network input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetnodeid", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetNodeId(int index, StringBuilder id);

        //int  DLLEXPORT ENgetnodetype(int index, int *code);
        //ENgetnodetype() retrieves the toolkit code indicating the type of node specified by its index.
        //Parameters: Type Description
        //index: int (an integer) the node's index (the first node has an index of 1).
        //code: int* the node's type code, which is either EN_JUNCTION (0), EN_RESERVOIR (1), or EN_TANK (2).
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetnodetype", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetNodeType(int index, out int code);

        //int  DLLEXPORT ENgetnodevalue(int index, int code, float *value);
        //ENgetnodevalue() retrieves a parameter value assigned to a node.
        //Parameters: Type Description
        //index : int the node's index (the first node has an index of 1).
        //code : int a toolkit node parameter code
        //value : float* the current value of the property specified by Code
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Toolkit node parameter codes are listed below:
        //EN_ELEVATION 0 Elevationa
        //EN_BASEDEMAND 1 Base demand
        //EN_PATTERN 2 Demand pattern index
        //EN_EMITTER 3 Emitter coeff.
        //EN_INITQUAL 4 Initial quality
        //EN_SOURCEQUAL 5 Source quality
        //EN_SOURCEPAT 6 Source pattern index
        //EN_SOURCETYPE 7 Source type (see note below)
        //EN_TANKLEVEL 8 Initial water level in tank
        //EN_DEMAND 9 Actual demand
        //EN_HEAD 10 Hydraulic head
        //EN_PRESSURE 11 Pressure
        //EN_QUALITY 12 Actual quality
        //EN_SOURCEMASS 13 Mass flow rate per minute of a chemical source
        //EN_INITVOLUME 14 Initial water volume in tank
        //EN_MIXMODEL 15 Tank mixing model (see note below)
        //EN_MIXZONEVOL 16 Tank mixing zone volume
        //EN_TANKDIAM 17 Tank diameter
        //EN_MINVOLUME 18 Minimum tank volume
        //EN_VOLCURVE 19 Tank volume curve index (0 = no curve)
        //EN_MINLEVEL 20 Minimum water level level for tank
        //EN_MAXLEVEL 21 Maximum water level for tank
        //EN_MIXFRACTION 22 Tank mixing fraction
        //EN_TANK_KBULK 23 Tank bulk reaction rate coeff.
        //When used for the EN_SOURCETYPE property, ENgetnodevalue() returns the code numbers 0 to 3. These code numbers are located in the header file for programming languages such as C. The names and the corresponding code value are as follows:
        //EN_CONCEN 0 Concentration
        //EN_MASS 1 Mass Booster
        //EN_SETPOINT 2 Setpoint Booster
        //EN_FLOWPACED 3 Flow Paced Booster
        //EN_FLOWPACED 4 Flow Paced Injector
        //EN_SETPOINT 5 Setpoint Injector
        //EN_CONCEN 6 Concentration Injector
        //When used for the EN_MIXMODEL property, ENgetnodevalue() returns the code numbers 0 to 3. These code numbers are located in the header file for programming languages such as C. The names and the corresponding code value are as follows:
        //EN_MIX1 0 Completely Mixed
        //EN_MIX2 1 2-compartment mixing
        //EN_FIFO 2 FIFO plug flow
        //EN_LIFO 3 LIFO plug flow
        [DllImport("Epanet2.dll", EntryPoint = "ENgetnodevalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetNodeValue(int index, int code, out float value);

        //int  DLLEXPORT ENgetlinkindex(char *id, int *index);
        //ENgetlinkindex() retrieves the index of a link with a specific ID.
        //Parameters: Type Description
        //id : char* the ID name of the link.
        //index : int* the link's index (the first link has an index of 1).
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The ID name and index value are the ones used in the original EPANET network input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetlinkindex", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLinkIndex(string id, out int index);

        // int  DLLEXPORT ENgetlinkid(int index, char *id);
        //ENgetlinkid() retrieves the ID name of a link with a specific index.
        //Parameters: Type Description
        //index : int the link's index (the first link has an index of 1).
        //id : char* the ID name of the link.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The ID name and index value are the ones used in the original EPANET network input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetlinkid", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLinkId(int index, StringBuilder id);

        //int  DLLEXPORT ENgetlinktype(int index, int *code);
        //ENgetlinktype() retrieves a link's toolkit code identifying its type.
        //Parameters: Type Description
        //index : int the link's index (the first link has an index of 1).
        //code : int* the link's type code, which can be EN_CVPIPE(0) for a pipe with a check valve, EN_PIPE(1) for a regular pipe, EN_PUMP(2) for a pump, EN_PRV(3) for a pressure reducing valve, EN_PSV(4) for a pressure sustaining valve, EN_PBV(5) for a pressure breaker valve, EN_FCV(6) for a flow control valve, EN_TCV(7) for a throttle control valve, or EN_GPV(8) for a general purpose valve.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The ID name and index value are the ones used in the original EPANET network input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetlinktype", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLinkType(int index, out int code);

        //int  DLLEXPORT ENgetlinknodes(int index, int *node1, int *node2);
        //ENgetlinknodes() retrieves the indexes of the "from" and "to" nodes of a link.
        //Parameters: Type Description
        //index : int the link's index (the first link has an index of 1).
        //node1 : int* the index of the link's "from" node (the first node has an index of 1).
        //node2 : int* the index of the link's "to" node.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The index of a link or node is determined by the order in which it appears in the [PIPES], [PUMPS], [VALVES], [JUNCTIONS], [TANKS], [RESERVOIRS] sections of the input file.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetlinknodes", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLinkNodes(int index, out int node1, out int node2);

        //int  DLLEXPORT ENgetlinkvalue(int index, int code, float *value);
        //ENgetlinkvalue() retrieves a property value for a link.
        //Parameters: Type Description
        //index : int the link's index (the first link has an index of 1).
        //code : int a toolkit link parameter code.
        //value : float* the current value of the property specified by Code.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: See the table below for a list of link EPANET Toolkit Link Parameter Codes.
        //EN_DIAMETER: 0: Diameter (not for pumps)
        //EN_LENGTH: 1: Length (not for pumps)
        //EN_ROUGHNESS: 2: Roughness coeff. (not for pumps)
        //EN_MINORLOSS: 3: Minor loss coeff.
        //EN_INITSTATUS: 4: Initial status (EN_CLOSED or EN_OPEN if a valve)
        //EN_INITSETTING: 5: Intial roughness coeff. or pump speed or valve setting
        //EN_KBULK: 6: Bulk reaction coeff.
        //EN_KWALL: 7: Wall reaction coeff.
        //EN_FLOW: 8: Actual flow rate
        //EN_VELOCITY: 9: Actual flow velocity
        //EN_HEADLOSS: 10: Head loss across link
        //EN_STATUS: 11: Actual link status (EN_CLOSED or EN_OPEN if a valve)
        //EN_SETTING: 12: Actual roughness coeff. or pump speed or valve setting
        //EN_ENERGY: 13: Power dissipated by pump (kW)
        [DllImport("Epanet2.dll", EntryPoint = "ENgetlinkvalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetLinkValue(int index, int code, out float value);

        //int  DLLEXPORT ENgetpatternindex(char *id, int *index);
        //ENgetpatternindex() retrieves the index of a specific time pattern identified by its ID.
        //Parameters: Type Description
        //id : char* the ID name of the link.
        //index : int* the time pattern's index (the first pattern has an index of 1).
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetpatternindex", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetPatternIndex(string id, out int index);

        //int  DLLEXPORT ENgetpatternid(int index, char *id);
        //ENgetpatternid() retrieves the ID name of a time pattern with a specific index.
        //Parameters: Type Description
        //index : int the time pattern's index (the first pattern has an index of 1).
        //id: char* the ID name of the pattern
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetpatternid", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetPatternId(int index, StringBuilder id);

        //int  DLLEXPORT ENgetpatternlen(int index, int *len);
        //ENgetpatternlen() retrieves the number of time periods in a time pattern.
        //Parameters: Type Description
        //index : int the time pattern's index (the first pattern has an index of 1).
        //len : int* the number of time periods in the time pattern
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetpatternlen", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetPatternLength(int index, out int length);

        //int  DLLEXPORT ENgetpatternvalue(int index, int period, float *value);
        //ENgetpatternvalue() retrieves the value of a specific time pattern's multiplier factor during a specific time period.
        //Parameters: Type Description
        //index : int the time pattern's index (the first pattern has an index of 1).
        //period : int a time period (the first one has an index of 1).
        //value : float* the multiplier factor for the time pattern during that time period.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: ENgetpatternlen() can be used to find out how many time periods a pattern has.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetpatternvalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetPatternValue(int index, int period, out float value);

        //int  DLLEXPORT ENgetcontrol(int index, int *type, int *linkindex, float *setting,int *nodeindex, float *level);
        //ENgetcontrol() retrieves the properties of a simple control statement.
        //Parameters: Type Description
        //index : int the control statement's index (the first control index is 1).
        //type : int* the control type code.
        //linkindex : int* the index of the link being controlled.
        //setting : float* the control setting value for the link.
        //nodeindex : int* the index of the node used to control the link.
        //level : float* the control level at the node.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetcontrol", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetControl(
            int index,
            out int type,
            out int linkIndex,
            out float setting,
            out int nodeIndex,
            out float level);

        //int  DLLEXPORT ENgetcount(int code, int *value);
        //ENgetcount() retrieves the number of components of a given type.
        //Parameters: Type Description
        //code : int the component's Toolkit code, EN_NODECOUNT(0), EN_TANKCOUNT(1), EN_LINKCOUNT(2), EN_PATCOUNT(3), EN_CURVECOUNT(4), or EN_CONTROLCOUNT(5).
        //value : int* the count for the component type.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Any of the components can be identified using indexing variables that take on values ranging from 1 up to the maximum count for that type of component.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetcount", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetCount(int code, out int value);

        //int  DLLEXPORT ENgetoption(int code, float *value);
        //ENgetoption() retrieves the value of an analysis option.
        //Parameters: Type Description
        //code : int a toolkit simulation option parameter code.
        //value : float* the value of the option specified by Code.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The table below lists toolkit option parameter codes.
        //EN_TRIALS 0 Maximum trials
        //EN_ACCURACY 1 Total accuracy
        //EN_TOLERANCE 2 Pressure tolerance
        //EN_EMITEXPON 3 Emitter exponent
        //EN_DEMANDMULT 4 Demand multiplier
        [DllImport("Epanet2.dll", EntryPoint = "ENgetoption", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetOption(int code, out float value);

        //int  DLLEXPORT ENgettimeparam(int code, int *value);
        //ENgettimeparam() retrieves the value of a time parameter.
        //Parameters: Type Description
        //code : int the parameter code for the time parameter retrieved.
        //value : int* the the time parameter's value.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The following time parameter codes are used by the last four functions. They are defined in TOOLKIT.H : * EN_DURATION 0 Simulation duration * EN_HYDSTEP 1 Hydraulic time step * EN_QUALSTEP 2 Quality time step * EN_PATTERNSTEP 3 Time pattern period * EN_PATTERNSTART 4 Time pattern start * EN_REPORTSTEP 5 Reporting time step * EN_REPORTSTART 6 Report starting time * EN_RULESTEP 7 Rule check time step * EN_STATISTIC 8 Type of statistical post-processing * EN_PERIODS 9 Reporting periods (read only)All time values are reported in seconds.
        [DllImport("Epanet2.dll", EntryPoint = "ENgettimeparam", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetTimeParameter(int code, out int value);

        //int  DLLEXPORT ENgetflowunits(int *code);
        //ENgetflowunits() retrieves a code number indicating the units used to express all flow rates.
        //Parameters: Type Description
        //code : int* a code number indicating the units used to express all flow rates.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: If the Toolkit function is called immediately after ENopen() has opened the Toolkit's system, then the retrieved parameter value will be the default flow unit. The code number for each unit is EN_CFS(0) for cubic foot per second, EN_GPM(1) for gallons per minute, EN_MGD(2) for million gallons per day, EN_IMGD(3) for imperial million gallons per day, EN_AFD(4) for acre-foot per day, EN_LPS(5) for liters per second, EN_LPM(6) for liters per minute, EN_MLD(7) for million liter per day, EN_CMH (8) for cubic meters per hour, and EN_CMD(9) for cubic meters per day.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetflowunits", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetFlowUnits(out int code);

        //int  DLLEXPORT ENgetqualtype(int *qualcode, int *tracenode);
        //ENgetqualtype() retrieves the type of water quality analysis to be run.
        //Parameters: Type Description
        //qualcode : int* the quality analysis code: 0 = none, 1 = chemical, 2 = water age, 3 = source tracing.
        //tracenode : int* the index of the node being traced in a tracing analysis
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: For EPANET Version 2.1, any source tracing analysis must be carried out using the trace node's index retrieved from this function. However, using ENsetqualtype() to set a new tracing node will automatically update this value.
        [DllImport("Epanet2.dll", EntryPoint = "ENgetqualtype", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetQualityType(out int qualCode, out int traceNodeIndex);

        //int  DLLEXPORT ENgetversion(int *version);
        //ENgetversion() retrieves the Toolkit's version number.
        //Parameters: Type Description
        //value : int* the EPANET Toolkit's version number.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgetversion", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetVersion(out int value);

        //int  DLLEXPORT ENsetcontrol(int index, int type, int linkindex, float setting,int nodeindex, float level);
        //ENsetcontrol() revises the parameters of a particular simple control statement.
        //Parameters: Type Description
        //index : int the control statement's index (the first control index is 1).
        //type : int the control type code.
        //linkindex : int the index of the link being controlled.
        //setting : float the control setting value for the link.
        //nodeindex : int the index of the node used to control the link.
        //level : float the control level at the node.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsetcontrol", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetControl(
            int index,
            int type,
            int linkIndex,
            float setting,
            int nodeIndex,
            float level);

        //int  DLLEXPORT ENsetnodevalue (int index, int code, float value);
        //ENsetnodevalue() sets the value of a parameter for a node.
        //Parameters: Type Description
        //index : int the node's index (the first node has an index of 1).
        //code : int a toolkit node parameter code.
        //value : float the new value for the property specified by Code.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: See the Epanet2.h file for a list of node EPANET Toolkit properties users can set. The following code examples establish a new base demand for node number 5: * ENsetnodevalue(5, EN_BASEDEMAND, demand); When used for the EN_SOURCETYPE property, ENsetnodevalue() will use one of the following code numbers. These code numbers are located in the header file for programming languages such as C. The names and the corresponding code value are as follows: * EN_CONCEN 0 Concentration * EN_MASS 1 Mass Booster * EN_SETPOINT 2 Setpoint Booster * EN_FLOWPACED 3 Flow Paced Booster When used for the EN_MIXMODEL property, ENsetnodevalue() uses the code numbers 0 to 3. These code numbers are located in the header file for programming languages such as C. The names and the corresponding code value are as follows: * EN_MIX1 0 Completely Mixed * EN_MIX2 1 2-compartment mixing * EN_FIFO 2 FIFO plug flow * EN_LIFO 3 LIFO plug flow
        [DllImport("Epanet2.dll", EntryPoint = "ENsetnodevalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetNodeValue(int index, int code, float value);

        //int  DLLEXPORT ENsetlinkvalue(int index, int code, float value);
        //ENsetlinkvalue() sets the value of a parameter for a link.
        //Parameters: Type Description
        //index : int the link's index (the first link has an index of 1).
        //code : int a toolkit node parameter code
        //value : float the new value for the property specified by Code.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: See the Epanet2.h file for a list of link EPANET Toolkit properties users can set. The following code examples establish a new base roughness for link number 17: * ENsetlinkvalue(17, EN_ROUGHNESS, roughness);
        [DllImport("Epanet2.dll", EntryPoint = "ENsetlinkvalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetLinkValue(int index, int code, float value);

        //int  DLLEXPORT ENaddpattern(char *id);
        //ENaddpattern() adds a new named time pattern to a network.
        //Parameters: Type Description
        //id : char* the pattern's ID.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENaddpattern", CallingConvention = CallingConvention.StdCall)]
        public static extern int AddPattern(string id);

        //int  DLLEXPORT ENsetpattern(int index, float *f, int n);
        //ENsetpattern() sets the multiplier factors for all time periods of a particular time pattern.
        //Parameters: Type Description
        //index : int the time pattern's index (the first pattern has an index of 1).
        //f : float* an array containing the pattern's multiplier factors.
        //n : int the number of items in f .
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsetpattern", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPattern(int index, float[] multiplierFactors, int factorsCount);

        //int  DLLEXPORT ENsetpatternvalue(int index, int period, float value);
        //ENsetpatternvalue() sets the multiplier factor for a particular time pattern's time period.
        //Parameters: Type Description
        //index int the time pattern's index (the first pattern has an index of 1).
        //period int a time period (the first one has an index of 1).
        //value float the new multiplier factor (should be non-negative).
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsetpatternvalue", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetPatternValue(
            int index,
            int period,
            float value);

        //int  DLLEXPORT ENsetqualtype(int qualcode, char *chemname, char *chemunits, char *tracenode);
        //ENsetqualtype() sets the type of water quality analysis to be run.
        //Parameters: Type Description
        //qualcode : int the type of analysis to be run: 0 = none, 1 = chemical, 2 = water age, 3 = source tracing.
        //chemname : char* the name of the chemical being analyzed.
        //chemunits : char* the concentration units of the chemical being analyzed.
        //tracenode : char* (For EPANET Version 2.1 - trace node index number as a string) ID of the node being traced in a tracing analysis.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: For a chemical analysis chemname and chemunits can be empty strings (""); for an age analysis there is no need for chemunits or for tracenode to have values; while for a trace analysis there is no need for chemunits, only the ID of the node being traced.
        [DllImport("Epanet2.dll", EntryPoint = "ENsetqualtype", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetQualityType(int qualCode, string chemName, string chemUnits, string traceNodeId);

        //int  DLLEXPORT ENsettimeparam(int code, int value);
        //ENsettimeparam() sets the value of a time parameter.
        //Parameters: Type Description
        //code : int the time parameter to be set.
        //value : int the parameter's new value.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: The following time parameter codes are used by the last four functions (they are defined in TOOLKIT.H): EN_DURATION 0 Simulation duration EN_HYDSTEP 1 Hydraulic time step EN_QUALSTEP 2 Quality time step EN_PATTERNSTEP 3 Time pattern period EN_PATTERNSTART 4 Time pattern start EN_REPORTSTEP 5 Reporting time step EN_REPORTSTART 6 Report starting time EN_RULESTEP 7 Rule check time step EN_STATISTIC 8 Type of statistical post-processing EN_PERIODS 9 Reporting periods (read only) All time values are specified in seconds.
        [DllImport("Epanet2.dll", EntryPoint = "ENsettimeparam", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetTimeParameter(int code, int value);

        //int  DLLEXPORT ENsetoption(int code, float v);
        //ENsetoption() sets the value of an analysis option.
        //Parameters: Type Description
        //code : int a toolkit simulation option parameter code.
        //value : float the new value of the option specified by Code.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: EN_TRIALS 0 Maximum trials EN_ACCURACY 1 Total accuracy EN_TOLERANCE 2 Pressure tolerance EN_EMITEXPON 3 Emitter exponent EN_DEMANDMULT 4 Demand multiplier
        [DllImport("Epanet2.dll", EntryPoint = "ENsetoption", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetOption(int code, float value);

        //int  DLLEXPORT ENsavehydfile(char *filename);
        //ENsavehydfile() saves hydraulics to an external file.
        //Parameters: Type Description
        //filename : char* the name of an external file to use for temporarily holding hydraulics.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function must be called after any external files previously opened by the Toolkit have been closed.
        [DllImport("Epanet2.dll", EntryPoint = "ENsavehydfile", CallingConvention = CallingConvention.StdCall)]
        public static extern int SaveHydraulicFile(string hydFileName);

        //int  DLLEXPORT ENusehydfile(char *filename);
        //ENusehydfile() uses hydraulics previously saved to a file.
        //Parameters: Type Description
        //filename : char* the name of an external file containing previously saved hydraulics.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function must be called after any external files previously opened by the Toolkit have been closed.
        [DllImport("Epanet2.dll", EntryPoint = "ENusehydfile", CallingConvention = CallingConvention.StdCall)]
        public static extern int UseHydraulicFile(string hydFileName);

        //int   DLLEXPORT ENsolveH();
        //ENsolveH() runs a complete hydraulic simulation with results at all time steps.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function cannot be used at the same time as the extended period hydraulic analysis functions (described below).
        [DllImport("Epanet2.dll", EntryPoint = "ENsolveH", CallingConvention = CallingConvention.StdCall)]
        public static extern int SolveHyd();

        //int   DLLEXPORT ENopenH();
        //ENopenH() opens the hydraulic solver system.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function is used in conjunction with the other extended period hydraulic analysis functions (listed above) to provide step-by-step control over a hydraulic simulation.
        [DllImport("Epanet2.dll", EntryPoint = "ENopenH", CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenHyd();

        //int   DLLEXPORT ENinitH(int flag);
        //ENinitH() initializes storage tank levels, link status & settings, and the simulation clock time prior to running a hydraulic analysis.
        //Parameters: Type Description
        //flag : int a two digit code which governs whether hydraulic results are saved to file and whether link flows should be re-initialized. Add 1 to the code if results are to be saved to file; add 10 if link flows are to be re-initialized.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENinitH", CallingConvention = CallingConvention.StdCall)]
        public static extern int InitHyd(int saveFlag);

        //int   DLLEXPORT ENrunH(long *t);
        //ENrunH() solves for system hydraulics in the current time period and returns the current time in seconds from the start of the simulation.
        //Parameters: Type Description
        //curSimClockTime : int* the current simulation time in seconds from the start of the simulation.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Syntax of parameter is long* in VB.
        [DllImport("Epanet2.dll", EntryPoint = "ENrunH", CallingConvention = CallingConvention.StdCall)]
        public static extern int RunHyd(out int curSimClockTime);

        //int   DLLEXPORT ENnextH(long *tstep);
        //ENnextH() determines how much time remains until the next hydraulic event (such as a tank filling or emptying, a demand changing, or a rule-based control taking an action).
        //Parameters: Type Description
        //step : long* the time in seconds until the next hydraulic event occurs, or 0 if this is the end of the simulation period.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: To advance the hydraulic simulation to the beginning of the next time step, call ENnextH() followed by ENrunH(). Repeat these two functions until ENnextH() returns a time step of zero, then call ENcloseH() to free up memory allocated to the hydraulic simulation.
        [DllImport("Epanet2.dll", EntryPoint = "ENnextH", CallingConvention = CallingConvention.StdCall)]
        public static extern int NextHyd(out int timeStep);

        //int   DLLEXPORT ENcloseH();
        //ENcloseH() frees all memory and other resources allocated to the hydraulic simulation system.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Call this function when you are done performing extended period hydraulic analysis.
        [DllImport("Epanet2.dll", EntryPoint = "ENcloseH", CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseHyd();

        //int   DLLEXPORT ENsolveQ();
        //ENsolveQ() runs a complete water quality simulation with results reported at uniform intervals over the simulation period.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsolveQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int SolveWQ();

        //int   DLLEXPORT ENopenQ();
        //ENopenQ() opens the water quality solver system.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENopenQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenWQ();

        //int   DLLEXPORT ENinitQ(int flag);
        //ENinitQ() initializes water quality and prepares for a step-wise analysis.
        //Parameters: Type Description
        //flag : int 0 if the hydraulics evaluation is not to be re-initialized as a prelude to running the water quality, 1 if it is to be re-initialized.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENinitQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int InitWQ(int saveFlag);

        //int   DLLEXPORT ENrunQ(long *t);
        //ENrunQ() retrieves the current time computed in the water quality analysis.
        //Parameters: Type Description
        //t : long* the current simulation time in seconds from the start of the simulation.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Use this function in conjunction with ENnextQ() and ENstepQ() to perform a step-wise water quality simulation.
        [DllImport("Epanet2.dll", EntryPoint = "ENrunQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int RunWQ(out int curSimClockTime);

        //int   DLLEXPORT ENnextQ(long *tstep);
        //ENnextQ() determines the remaining time in the simulation duration (in seconds).
        //Parameters: Type Description
        //tstep : long* the remaining time in the simulation.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function returns the size of the next time step possible as governed by the simulation clock, hydraulic events, or end of simulation. Use the ENstepQ() function next to retrieve the actual duration of the time step computed in ENnextQ().
        [DllImport("Epanet2.dll", EntryPoint = "ENnextQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int NextWQ(out int timeStep);

        //int   DLLEXPORT ENstepQ(long *tleft);
        //ENstepQ() computes water quality over the next time interval.
        //Parameters: Type Description
        //tleft : long* the current time left in the simulation in seconds.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: Use ENrunQ() to retrieve the current simulation time and ENnextQ() to determine the duration of the next time step.
        [DllImport("Epanet2.dll", EntryPoint = "ENstepQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int StepWQ(out int timeLeft);

        //int   DLLEXPORT ENcloseQ();
        //ENcloseQ() Frees all memory used by the (extended period) WQ solver.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: ENcloseQ() Frees all memory used by the (extended period) WQ solver.
        [DllImport("Epanet2.dll", EntryPoint = "ENcloseQ", CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseWQ();

        //int  DLLEXPORT ENsaveH(void);
        //ENsaveH() writes current hydraulics to the binary Hydraulics file.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        //Notes: This function is used for extended period analysis following a simulation that includes water quality. Simulation results should first be retrieved with the ENrunH() function before this function is called.
        [DllImport("Epanet2.dll", EntryPoint = "ENsaveH", CallingConvention = CallingConvention.StdCall)]
        public static extern int SaveHydraulicToOutput();
        
        //int  DLLEXPORT ENsaveinpfile(char *filename);
        //ENsaveinpfile() writes current project to a file.
        //Parameters: Type Description
        //filename : char* the name of a disk file to which data will be written in the same format used by EPANET.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsaveinpfile", CallingConvention = CallingConvention.StdCall)]
        public static extern int SaveInputFile(string inputFileName);

        //int  DLLEXPORT ENreport(void);
        //ENreport() writes to the when ENresetreport() has been called, in order to create a custom report format. after a simulation has been made.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENreport", CallingConvention = CallingConvention.StdCall)]
        public static extern int Report();

        //int  DLLEXPORT ENresetreport(void);
        //ENresetreport() resets report options to their default values.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENresetreport", CallingConvention = CallingConvention.StdCall)]
        public static extern int ResetReport();

        //int  DLLEXPORT ENsetreport(char *s);
        //ENsetreport() processes a formatting command for the report file when a custom report is in effect.
        //Parameters: None.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsetreport", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetReport(string command);

        //int  DLLEXPORT ENsetstatusreport(int level);
        //ENsetstatusreport() sets how the hydraulic status of the network are to be reported during a simulation.
        //Parameters: Type Description
        //level : int the identifier code for the required level of status reporting: 0 = no status report, 1 = normal report, 2 = full report
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENsetstatusreport", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetStatusReport(int statusLevel);

        //int  DLLEXPORT ENgeterror (int errcode, char* errmsg, int n);
        //ENgeterror() retrieves the text of an error message.
        //Parameters: Type Description
        //errcode : int the error code number.
        //errmsg : char* the error message text.
        //n : int the maximum number of characters in the message.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENgeterror", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetError(int errorCode, StringBuilder errorMsg, int maxErrorCharsCount);

        //int  DLLEXPORT ENwriteline(char* line);
        //ENwriteline() writes a line of text to the INP input file when ENsaveinpfile() is used.
        //Parameters: Type Description
        //text : char* an array of characters containing the desired line of text.
        //Returns: int 0 if no error occurs, error code otherwise (see ERRORS.TXT file).
        [DllImport("Epanet2.dll", EntryPoint = "ENwriteline", CallingConvention = CallingConvention.StdCall)]
        public static extern int WriteLine(string text);

        #endregion
    }
}

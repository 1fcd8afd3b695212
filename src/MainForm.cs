/*
 * Collects hardware and OS data through WMI into a four-column table (Gruppo, Nome, Valore,
 * Riferimento), checks it against minimums and lists read from DSHWConfig.xml, and turns the
 * result into a numeric code. With no command-line arguments the form shows the table in a grid:
 * the SCAN button clears the table, refills it through GetHWData, reads the config, and, when that
 * read succeeded, runs EvalueateSystem. EvalueateSystem writes the config value into the
 * Riferimento column of each row that fails a check. The grid colours those rows and can filter
 * down to them, and the export button writes the grid to an xlsx file. With any argument, the
 * constructor ends the process before the form appears, using the code as its exit code.
 */
using System;
using System.Management;
using System.Data;
using System.Windows.Forms;
using DSExcel;

namespace DSHWInfo
{
    // MainWindow Class
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static, so the command-line path in the constructor and the form's handlers share one
        /// table. Both the constructor and MainForm_Load replace it with a fresh table from CreaDT.
        /// </summary>
        private static DataTable _sysDT = null; // la tabella info di sistema con valori riferiti 
        private static DataTable _configDT = null; // la tabella che conitene la configurzazione
        //
        private bool _bCfgLoaded = false;
        //
        public MainForm(string[] Args)
        {
            InitializeComponent();
            label1.Text = "";
            // Created here and not only in MainForm_Load, because the -h path fills and evaluates
            // the table inside the constructor, before the form is ever loaded.
            _sysDT = CreaDT();

            // Every argument ends the process on the first loop pass: -f and -h exit inside their
            // branches, and any other argument reaches the Exit call at the end of the loop body.
            // The form only appears when there are no arguments.
            if (Args != null)
            {
                if (Args.Length > 0)
                {
                    foreach (string arg in Args)
                    {
                        // Se passato con argomento "-f" termina con exit code "finalscEvaluation"
                        if (arg == "-f")
                        {
                            // On this path nothing has been evaluated, so finalscore still holds
                            // its initial 50000.
                            Environment.ExitCode = finalscore;
                            Environment.Exit(finalscore);
                        }

                        if (arg == "-h")
                        {
                            try
                            {
                                // The config is only looked for in the application's startup
                                // folder, the same path ReadXMLConfig reads.
                                if (System.IO.File.Exists(Application.StartupPath + "\\DSHWConfig.xml") == true)
                                {
                                    ReadXMLConfig();
                                    // ReadXMLConfig swallows its errors: a file it could not read
                                    // is a reading error, answered with -4 below.
                                    if (_bCfgLoaded == false)
                                    {
                                        throw new System.IO.InvalidDataException("DSHWConfig.xml");
                                    }
                                    // Clear removes every row, so each evaluation starts from
                                    // freshly collected data with no Riferimento left over.
                                    _sysDT.Clear();
                                    GetHWData();
                                    finalscore = EvalueateSystem(); //retorna il finalscore per exit code
                                    Environment.ExitCode = finalscore;
                                    Environment.Exit(finalscore);
                                }
                                else
                                {
                                    // Without a config file the exit code is the initial 50000,
                                    // the same value a fully passing evaluation produces.
                                    Environment.ExitCode = finalscore;
                                    Environment.Exit(finalscore);
                                }
                            }
                            catch
                            {
                                // Any exception in the try gives -4: the InvalidDataException
                                // thrown for an unreadable config, or a WMI error from GetHWData.
                                // EvalueateSystem handles its own errors and returns 0 instead.
                                finalscore = -4;
                                Environment.ExitCode = finalscore;
                                Environment.Exit(finalscore);
                            }
                        }
                        // Reached for any argument other than -f and -h, which exit earlier in the
                        // loop body.
                        Environment.Exit(finalscore);
                    }
                }
            }
        }
        
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Set version number on title for control porpouse
            this.Text = "DSHWInfo - " + Application.ProductVersion;
            // Replaces the table built in the constructor. GetInfoBtn_Click and the checkbox
            // filter then work on this instance.
            _sysDT = CreaDT();
        }

        // Creo LA Tabella
        public void GetHWData() 
        {
            // GetInstances returns every processor instance. The property list comes from the
            // class definition, so each instance contributes one row per property that has a
            // value.
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            PropertyDataCollection props = mc.Properties;

            foreach (ManagementObject mo in moc)
            {
                foreach (PropertyData p in props)
                {
                    // Properties with no value are skipped, so a property that is empty on this
                    // machine has no row at all, and any check in EvalueateSystem that needs that
                    // row is passed over.
                    if (mo.Properties[p.Name].Value != null)
                    {
                        // ToString on an array-valued property gives the array's type name, not
                        // its elements.
                        AddRiga("CPU", p.Name, mo.Properties[p.Name].Value.ToString());
                    }
                }
            }
            // OS
            ManagementClass mc1 = new ManagementClass("Win32_OperatingSystem");
            // The OS rows include TotalVisibleMemorySize, which EvalueateSystem reads from the OS
            // group for its RAM check.
            moc = mc1.GetInstances();
            props = mc1.Properties;
            foreach (ManagementObject mo in moc)
            {
                foreach (PropertyData p in props)
                {
                    if (mo.Properties[p.Name].Value != null)
                    {
                        AddRiga("OS", p.Name, mo.Properties[p.Name].Value.ToString());
                    }
                }
            }

            // VIDEEO
            ManagementClass mc2 = new ManagementClass("Win32_VideoController");
            // The CurrentHorizontalResolution and CurrentVerticalResolution rows used by the video
            // checks come from this class. With several controllers, the checks use the first row
            // each query returns.
            moc = mc2.GetInstances();
            props = mc2.Properties;
            foreach (ManagementObject mo in moc)
            {
                foreach (PropertyData p in props)
                {
                    if (mo.Properties[p.Name].Value != null)
                    {
                        AddRiga("VIDEO", p.Name, mo.Properties[p.Name].Value.ToString());
                    }
                }
            }
        }
        
        /// <summary>
        /// The columns are added by name only, so all four hold strings. Numbers that
        /// EvalueateSystem writes to Riferimento are stored as text.
        /// </summary>
        private DataTable CreaDT()
        {
            DataTable dt = new DataTable
            {
                TableName = "SysInfo",  // The table name
                Columns = { "Gruppo", "Nome", "Valore", "Riferimento" } // the columns
            };

            return dt;
        }

        /// <summary>
        /// Riferimento is never set here, so every new row starts with DBNull there. That null is
        /// what the highlight and the "only differences" filter treat as "no deviation". Errors are
        /// swallowed, and the row is then not added.
        /// </summary>
        private void AddRiga(string gruppo, string nome, string valore) 
        {
            // Aggiungo una nuova riga
            try
            {
                DataRow drNewRow = _sysDT.NewRow();
                drNewRow["Gruppo"] = gruppo;
                drNewRow["Nome"] = nome;
                drNewRow["Valore"] = valore;
                _sysDT.Rows.Add(drNewRow);
            }
            catch
            {
            }
        }
        
        //ho dovuto separare le properties poichè un tali POST risponde in maniera diversa
        //in base al sistema ed inoltre come giusto che sia non ritorna TUTTI i valori di sistema
        //che sono privi di interesse per il nostro porpouse
        
        private void GetCPUInfo()
        {
            // Each value is read by name and then ToString is called on it. A property with no
            // value throws on that call, the empty catch takes it, and the remaining rows for that
            // instance and any later instances are not added.
            try
            {
                ManagementObjectSearcher CPU_mos = new ManagementObjectSearcher("select * from Win32_Processor");
                foreach (ManagementObject mo in CPU_mos.Get())
                {
                    AddRiga("CPU", "Name", mo["Name"].ToString());
                    AddRiga("CPU", "DeviceID", mo["DeviceID"].ToString());
                    AddRiga("CPU", "Manufacturer", mo["Manufacturer"].ToString());
                    AddRiga("CPU", "CurrentClockSpeed", mo["CurrentClockSpeed"].ToString());
                    AddRiga("CPU", "Caption", mo["Caption"].ToString());
                    AddRiga("CPU", "NumberOfCores", mo["NumberOfCores"].ToString());
                    AddRiga("CPU", "NumberOfEnabledCore", mo["NumberOfEnabledCore"].ToString());
                    AddRiga("CPU", "NumberOfLogicalProcessors", mo["NumberOfLogicalProcessors"].ToString());
                    AddRiga("CPU", "Architecture", mo["Architecture"].ToString());
                    AddRiga("CPU", "Family", mo["Family"].ToString());
                    AddRiga("CPU", "ProcessorType", mo["ProcessorType"].ToString());
                    AddRiga("CPU", "Characteristics", mo["Characteristics"].ToString());
                    AddRiga("CPU", "AddressWidth", mo["AddressWidth"].ToString());
                    AddRiga("CPU", "L2CacheSize", mo["L2CacheSize"].ToString());

                }
            }
            catch
            {
            }
        }
        
        private void GetOSInfo()
        {
            try
            {
                // Same pattern as GetCPUInfo: a fixed list of properties, and the first property
                // with no value stops the rest of the list.
                ManagementObjectSearcher OS_mos = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
                foreach (ManagementObject mo in OS_mos.Get())
                {
                    AddRiga("OS", "Caption", mo["Caption"].ToString());
                    AddRiga("OS", "BuildNumber", mo["BuildNumber"].ToString());
                    AddRiga("OS", "OSArchitecture", mo["OSArchitecture"].ToString());
                    AddRiga("OS", "WindowsDirectory", mo["WindowsDirectory"].ToString());
                    AddRiga("OS", "ProductType", mo["ProductType"].ToString());
                    AddRiga("OS", "SerialNumber", mo["SerialNumber"].ToString());
                    AddRiga("OS", "SystemDirectory", mo["SystemDirectory"].ToString());
                    AddRiga("OS", "CountryCode", mo["CountryCode"].ToString());
                    AddRiga("OS", "CurrentTimeZone", mo["CurrentTimeZone"].ToString());
                    AddRiga("OS", "EncryptionLevel", mo["EncryptionLevel"].ToString());
                    AddRiga("OS", "OSType", mo["OSType"].ToString());
                    AddRiga("OS", "Version", mo["Version"].ToString());
                }
            }
            catch
            {
            }
        }

        private void GetMEMORYInfo()
        {
            try
            {
                // These rows go under the RAM group, while EvalueateSystem reads
                // TotalVisibleMemorySize from the OS group that GetHWData fills.
                ManagementObjectSearcher RAM_mos = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
                foreach (ManagementObject mo in RAM_mos.Get())
                {
                    //ram
                    AddRiga("RAM", "TotalVisibleMemorySize", mo["TotalVisibleMemorySize"].ToString());
                    AddRiga("RAM", "FreePhysicalMemory", mo["FreePhysicalMemory"].ToString());
                    AddRiga("RAM", "TotalVirtualMemorySize", mo["TotalVirtualMemorySize"].ToString());
                    AddRiga("RAM", "FreeVirtualMemory", mo["FreeVirtualMemory"].ToString());
                }
            }
            catch
            {
            }

        }
        
        private void GetVIDEOInfo()
        {
            try
            {
                // Same pattern as GetCPUInfo. Rows added before a property with no value stay in
                // the table.
                ManagementObjectSearcher VIDEO_mos = new ManagementObjectSearcher("select * from Win32_VideoController");
                foreach (ManagementObject mo in VIDEO_mos.Get())
                {
                    AddRiga("VIDEO", "Name", mo["Name"].ToString());
                    AddRiga("VIDEO", "Status", mo["Status"].ToString());
                    AddRiga("VIDEO", "Caption", mo["Caption"].ToString());
                    AddRiga("VIDEO", "DeviceID", mo["DeviceID"].ToString());
                    AddRiga("VIDEO", "AdapterRAM", mo["AdapterRAM"].ToString());
                    AddRiga("VIDEO", "AdapterDACType", mo["AdapterDACType"].ToString());
                    AddRiga("VIDEO", "Monochrome", mo["Monochrome"].ToString());
                    AddRiga("VIDEO", "InstalledDisplayDrivers", mo["InstalledDisplayDrivers"].ToString());
                    AddRiga("VIDEO", "DriverVersion", mo["DriverVersion"].ToString());
                    AddRiga("VIDEO", "VideoProcessor", mo["VideoProcessor"].ToString());
                    AddRiga("VIDEO", "VideoArchitecture", mo["VideoArchitecture"].ToString());
                    AddRiga("VIDEO", "VideoMemoryType", mo["VideoMemoryType"].ToString());
                }
            }
            catch
            {
            }
        }
        
        private void GetDRIVEInfo()
        {
            try
            {
                // Adds name and type for every drive. The other properties are only read when
                // IsReady is true, because reading them on a drive that is not ready throws.
                System.IO.DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();
                foreach (System.IO.DriveInfo d in allDrives)
                {
                    AddRiga("DRIVE", "Drive", d.Name.ToString());
                    AddRiga("DRIVE", "Drive type", d.DriveType.ToString());
                    if (d.IsReady == true)
                    {
                        AddRiga("DRIVE", "Volume label", d.VolumeLabel.ToString());
                        AddRiga("DRIVE", "File system: {0}", d.DriveFormat.ToString());
                        AddRiga("DRIVE", "Available space to current user (bytes)", d.AvailableFreeSpace.ToString());
                        AddRiga("DRIVE", "Total available space (bytes)", d.TotalFreeSpace.ToString());
                        AddRiga("DRIVE", "Total size of drive (bytes)", d.TotalSize.ToString());
                        AddRiga("DRIVE", "Root directory", d.RootDirectory.ToString());
                    }
                }
            }
            catch
            {
            }
        }
        
        // FUNZIONI Chiamate dai BUTTONS
        private void GetInfoBtn_Click(object sender, EventArgs e)
        {
            // The config file is re-read on every click. If it is gone after a successful load,
            // the earlier table is still used: only a failed read sets _bCfgLoaded back to false.
            _sysDT.Clear();
            // finalscore is reset so that the label and the static field do not carry over the
            // previous scan's code.
            label1.Text = "";
            finalscore = 50000;

            if (System.IO.File.Exists(Application.StartupPath + "\\DSHWConfig.xml") == true)
            {
                // If the file is missing, _bCfgLoaded keeps whatever the last read set. A file
                // that loaded once is then still used through the _configDT kept from that read.
                ReadXMLConfig();
            }

            // The grid is bound after filling, and EvalueateSystem then writes Riferimento into
            // the same bound rows, so failed rows show up coloured right away.
            GetHWData(); // richiamo info sdi sistema
            // passo la tabella alla 
            infoGridView.DataSource = _sysDT;

            // Valuto il sistema se ho caricato correttamente la configurazione
            if (_bCfgLoaded == true)
            {
                finalscore = EvalueateSystem();
                label1.Text = "ANALISI COMPLETATA - Codice restituito: " + finalscore;
            }
            else
            {
                label1.Text = "File DSHWConfig.xml non trovato. Impossibile dare un codice di uscita";
            }

        }
        
        /// <summary>
        /// One digit per area of the score: [0] OS, [1] RAM, [2] CPU, [3] video, each 0 for pass
        /// and 1 for fail. [4] is the leading 5. Static, so EvalueateSystem resets all five before
        /// each run.
        /// </summary>
        private static int[] _retCode = new int[5] { 0, 0, 0, 0, 5 };

        /// <summary>
        /// Public static and used as the process exit code. It starts at 50000, which is the code
        /// when every check passes.
        /// </summary>
        public static int finalscore = 50000;

        /// <summary>
        /// Runs a fixed sequence of checks. Each one looks up the first matching row in _sysDT and
        /// in _configDT, and compares only when both exist, so a setting missing from the config or
        /// the machine skips that check. A failure sets its area's digit to 1 and copies the config
        /// value into Riferimento on the system row. Needs _configDT loaded and _sysDT filled by
        /// GetHWData first.
        /// </summary>
        private int EvalueateSystem()
        {
            int iFinalScore = 0;
            DataRow[] DRows = null;
            DataRow[] DConfigRows = null;

            // Resetting is needed because _retCode is static and would otherwise keep digits from
            // an earlier scan.
            _retCode[0] = 0;
            _retCode[1] = 0;
            _retCode[2] = 0;
            _retCode[3] = 0;
            _retCode[4] = 5;

            try
            {
                
                // OS TYPE
                DRows = _sysDT.Select("Gruppo = 'OS' and Nome = 'OSType'");
                // OSType must equal the configured value exactly. Any difference fails the OS
                // digit.
                DConfigRows = _configDT.Select("Gruppo = 'OS' and Nome = 'OSType'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    if (Convert.ToInt32(DRows[0]["Valore"]) != Convert.ToInt32(DConfigRows[0]["Valore"]))
                    {
                        _retCode[0] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                    }
                }

                // OS Exclusion
                DRows = _sysDT.Select("Gruppo = 'OS' and Nome = 'Caption'");
                // Prima se trovo l'exclusion verifico se non è la uunica c che ho nel sistema
                // poichè se ne ho un altra che è in eclusion ed in inclusion vince l'exclusion.
                // succede ad esempio se un windows pro è testato i nclusion ed exclusion è rtorurn al cspcon 0 (o anche errore me far terminare)
                if (DRows.Length > 0)
                {
                    DRows = _sysDT.Select("Gruppo = 'OS' and Nome = 'Caption'");
                    DConfigRows = _configDT.Select("Gruppo = 'OS' and Nome = 'OSExclusion'");

                    if (DConfigRows.Length > 0 && DRows.Length > 0)
                    {

                        string inputRow = DConfigRows[0]["Valore"].ToString();
                        // The exclusion list is comma separated, and empty entries are dropped.
                        // Entries are not trimmed, so a space after a comma becomes part of the
                        // entry.
                        string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < substrings.Length; i++)
                        {
                            // Case-sensitive substring test against the OS caption. For example,
                            // the entry "Home" excludes any caption containing "Home". A match
                            // sets Riferimento to the whole list, not just the matching entry.
                            if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                            {
                                _retCode[0] = 1;
                                _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DConfigRows[0]["Valore"].ToString();
                            }
                        }
                    }
                }

                // OS BuildNumber
                DRows = _sysDT.Select("Gruppo = 'OS' and Nome = 'BuildNumber'");
                DConfigRows = _configDT.Select("Gruppo = 'OS' and Nome = 'BuildNumber'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    // Build numbers are compared as Int64 against a minimum. For example, a build
                    // of 19045 against a configured 22000 fails the OS digit.
                    if (Convert.ToInt64(DRows[0]["Valore"]) < Convert.ToInt64(DConfigRows[0]["Valore"]))
                    {
                        _retCode[0] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt64(DConfigRows[0]["Valore"]);
                    }
                }

                // RAM
                DRows = _sysDT.Select("Gruppo = 'OS' and Nome = 'TotalVisibleMemorySize'");
                // The RAM minimum is compared with TotalVisibleMemorySize from the OS group, in
                // the same units WMI reports it.
                DConfigRows = _configDT.Select("Gruppo = 'OS' and Nome = 'TotalVisibleMemorySize'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    if (Convert.ToInt64(DRows[0]["Valore"]) < Convert.ToInt64(DConfigRows[0]["Valore"]))
                    {
                        _retCode[1] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt64(DConfigRows[0]["Valore"]);
                    }
                }

                // CPU ARCHITECTURE
                DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Architecture'");
                DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'AllowedArchitectures'");

                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    string inputRow = DConfigRows[0]["Valore"].ToString();
                    // Allowed architecture codes, comma separated, matched as substrings of the
                    // WMI value. The entry "1" therefore also matches the value "12".
                    string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < substrings.Length; i++)
                    {
                        if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                        {
                            // ho trovato l'architettura bene quindi esco cancello il riferimento (può essere 
                            // incluso in evento di trovato senza errore statura diversa).
                            _retCode[2] = 0;
                            // A match clears the failure that earlier non-matching entries set in
                            // this loop. For example, with the list "0,9" and value "9": "0" marks
                            // a failure, then "9" clears it and ends the loop. Only when no entry
                            // matches does the CPU digit stay 1.
                            _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DBNull.Value;
                            break;
                        }
                        else
                        {
                            // Non ho trovato la architettura esco se sono a fine lista 
                            _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DConfigRows[0]["Valore"].ToString();
                            _retCode[2] = 1;
                        }
                    }
                }

                // NUMERO DI CORES
                DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfLogicalProcessors'");
                DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfLogicalProcessors'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    // Fails when the logical processor count is below the configured minimum. For
                    // example, 4 against 8 fails.
                    if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                    {
                        _retCode[2] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                    }
                }

                // DRows still holds the system lookup for NumberOfLogicalProcessors. Only when
                // that row is missing do the core and enabled-core minimums get checked instead.
                if (DRows.Length == 0)
                {
                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfCores'");
                    DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfCores'");
                    if (DConfigRows.Length > 0 && DRows.Length > 0)
                    {
                        if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                        {
                            _retCode[2] = 1;
                            _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                        }
                    }

                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfEnabledCore'");
                    DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'NumberOfEnabledCore'");
                    if (DConfigRows.Length > 0 && DRows.Length > 0)
                    {
                        if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                        {
                            _retCode[2] = 1;
                            _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                        }
                    }
                }
                // CACHE
                DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'L2CacheSize'");
                DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'L2CacheSize'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    // The L2 cache size is compared as an integer minimum, in the units WMI
                    // reports.
                    if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                    {
                        _retCode[2] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                    }
                }

                //INTEL EXCLUSION
                DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Manufacturer' and Valore = 'GenuineIntel'");
                if (DRows.Length > 0)
                {
                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Name'");
                    DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'IntelExclusion'");

                    if (DConfigRows.Length > 0 && DRows.Length > 0)
                    {

                        string inputRow = DConfigRows[0]["Valore"].ToString();
                        string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < substrings.Length; i++)
                        {
                            // The first exclusion entry found in the processor name fails the CPU
                            // digit and stops the loop.
                            if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                            {
                                _retCode[2] = 1;
                                _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DConfigRows[0]["Valore"].ToString();
                                break;
                            }
                        }
                    }
                }


                //INTEL Inclusion
                if (_retCode[2] == 1)
                {
                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Manufacturer' and Valore = 'GenuineIntel'");
                    if (DRows.Length > 0)
                    {
                        DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Name'");
                        DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'IntelInclusion'");

                        if (DConfigRows.Length > 0 && DRows.Length > 0)
                        {

                            string inputRow = DConfigRows[0]["Valore"].ToString();
                            string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                            for (int i = 0; i < substrings.Length; i++)
                            {
                                if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                                {
                                    // Inclusion wins over exclusion: a name found in both lists
                                    // ends with the CPU digit at 0, and the Name row's Riferimento
                                    // cleared.
                                    _retCode[2] = 0;
                                    _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DBNull.Value;
                                    break;
                                }
                            }
                        }
                    }
                }

                // AMD EXCLUSION
                DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Manufacturer' and Valore = 'AuthenticAMD'");
                if (DRows.Length > 0)
                {
                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Name'");
                    DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'AmdExclusion'");

                    if (DConfigRows.Length > 0 && DRows.Length > 0)
                    {

                        string inputRow = DConfigRows[0]["Valore"].ToString();
                        string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        // Unlike the Intel loop, this one does not stop at the first match. Later
                        // matches set the same digit and Riferimento again.
                        for (int i = 0; i < substrings.Length; i++)
                        {
                            if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                            {
                                _retCode[2] = 1;
                                _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DConfigRows[0]["Valore"].ToString();
                            }
                        }
                    }
                }

                //AMD Inclusion
                if (_retCode[2] == 1)
                {
                    // Same override as the Intel inclusion: any AMD inclusion match resets the
                    // whole CPU digit to 0.
                    DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Manufacturer' and Valore = 'AuthenticAMD'");
                    if (DRows.Length > 0)
                    {
                        DRows = _sysDT.Select("Gruppo = 'CPU' and Nome = 'Name'");
                        DConfigRows = _configDT.Select("Gruppo = 'CPU' and Nome = 'AmdInclusion'");

                        if (DConfigRows.Length > 0 && DRows.Length > 0)
                        {

                            string inputRow = DConfigRows[0]["Valore"].ToString();
                            string[] substrings = inputRow.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                            for (int i = 0; i < substrings.Length; i++)
                            {
                                if (DRows[0]["Valore"].ToString().Contains(substrings[i]) == true)
                                {
                                    _retCode[2] = 0;
                                    _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DBNull.Value;
                                    break;
                                }
                            }
                        }
                    }
                }
                
                // VIDEO SAX
                DRows = _sysDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentHorizontalResolution'");
                DConfigRows = _configDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentHorizontalResolution'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    // Screen width below the configured minimum fails the video digit.
                    if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                    {
                        _retCode[3] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                    }
                }

                DRows = _sysDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentVerticalResolution'");
                DConfigRows = _configDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentVerticalResolution'");
                if (DConfigRows.Length > 0 && DRows.Length > 0)
                {
                    // Screen height below the configured minimum fails the video digit.
                    if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                    {
                        _retCode[3] = 1;
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]);
                    }
                }

                // verifico i due valori dei pixel di lato in inglese.!!!
                // NON DOVREBBE (o al più) essere più GRANDE uno dei due.. poichè non è quello MAXIMO della configurazione
                if (_retCode[3] == 1)
                {
                    // The swap check runs only when the config has CheckRisoluzioniScambiate set
                    // to 1, and only after one of the direct checks has failed.
                    if (_configDT.Select("Gruppo = 'VIDEO' and Nome = 'CheckRisoluzioniScambiate'").Length > 0 && Convert.ToInt32(_configDT.Select("Gruppo = 'VIDEO' and Nome = 'CheckRisoluzioniScambiate'")[0]["Valore"]) == 1)
                    {
                        // The video digit and both Riferimento values are reset, then each side is
                        // checked against the other side's minimum. For example, with minimums
                        // 1920 wide and 1080 high, a 1080 by 1920 screen fails the direct check
                        // (1080 < 1920). Here 1080 is checked against 1080 and 1920 against 1920,
                        // so it passes and the digit ends at 0.
                        _retCode[3] = 0;

                        // orizzontale (quello che il prof vuole che sia verticale - quindi se resta SOTTO al massimo sono ok)
                        // cancello il riferimento mixato V sotto (diciamo BUGGATO)
                        DRows = _sysDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentHorizontalResolution'");
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DBNull.Value;

                        DConfigRows = _configDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentVerticalResolution'");
                        if (DConfigRows.Length > 0 && DRows.Length > 0)
                        {
                            // faccio il test al contrario se incorretto VERO sulla vertical  (che sara quello orizzontale) 
                            if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                            {
                                _retCode[3] = 1;
                                // The "(* V)" suffix marks that the width was held to the height
                                // minimum.
                                _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]).ToString() + "  (* V)";
                            }
                        }
                        // verticale: cancello il riferimento e confronto con il massimo orizzontale
                        DRows = _sysDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentVerticalResolution'");
                        _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = DBNull.Value;

                        DConfigRows = _configDT.Select("Gruppo = 'VIDEO' and Nome = 'CurrentHorizontalResolution'");
                        if (DConfigRows.Length > 0 && DRows.Length > 0)
                        {
                            if (Convert.ToInt32(DRows[0]["Valore"]) < Convert.ToInt32(DConfigRows[0]["Valore"]))
                            {
                                _retCode[3] = 1;
                                // The "(* H)" suffix marks that the height was held to the width
                                // minimum.
                                _sysDT.Rows[_sysDT.Rows.IndexOf(DRows[0])]["Riferimento"] = Convert.ToInt32(DConfigRows[0]["Valore"]).ToString() + "  (* H)";
                            }
                        }
                    }

                }

                // Drive rows are added after all checks. They appear in the grid and the export
                // but never affect the score.
                GetDRIVEInfo();

                // The digits are joined as text in the order 5, OS, RAM, CPU, video, then parsed.
                // For example, an OS failure plus a CPU failure gives "51010", which is 51010. All
                // passing gives 50000, and the range is 50000 to 51111.
                iFinalScore = Convert.ToInt32(_retCode[4].ToString() + _retCode[0].ToString() + _retCode[1].ToString() + _retCode[2].ToString() + _retCode[3].ToString());
                
            }
            catch (Exception)
            {
                _retCode[0] = 0;
                _retCode[1] = 0;
                _retCode[2] = 0;
                _retCode[3] = 0;
                _retCode[3] = 5; // se sono schocctato

            }

            // iFinalScore is only assigned at the end of the try, so any exception during the
            // checks makes the method return 0.
            return iFinalScore;

        }

        private void ReadXMLConfig()
        {
            try
            {
                _configDT = new DataTable(); //Rileggo il file XML ad ogni esecuzione
                // EvalueateSystem queries this table by Gruppo and Nome and reads Valore, so the
                // file has to supply those columns for any check to find its setting.
                _configDT.ReadXml(Application.StartupPath + "\\DSHWConfig.xml");
                // This is reached only if ReadXml succeeds. A failed read leaves an empty table
                // and clears the flag, so nothing is evaluated against it.
                _bCfgLoaded = true;
            }
            catch(Exception)
            {
                _bCfgLoaded = false;
            }
        }


        /// <summary>
        /// Called for every cell as it is painted. Only the Riferimento cell decides: any value
        /// other than DBNull means a check failed, and the whole row turns yellow.
        /// </summary>
        private void infoGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (infoGridView.Columns[e.ColumnIndex].Name.Equals("Riferimento"))
            {
                if (e.Value != DBNull.Value)
                {
                    infoGridView.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                }
            }

        }

        /// <summary>
        /// Copies what the grid shows, using the grid's own column names and order. The grid is
        /// bound to the table's default view, so an active "only differences" filter limits the
        /// copy to the flagged rows. The grid does not allow user-added rows, so there is no empty
        /// new-row entry to copy.
        /// </summary>
        public static System.Data.DataTable ConvertDataGridView2Datatable(DataGridView dg)
        {
            DataTable dt = new System.Data.DataTable();

            foreach (DataGridViewColumn column in dg.Columns)
            {
                dt.Columns.Add(column.Name);
            }

            foreach (DataGridViewRow row in dg.Rows)
            {
                DataRow dataRow = dt.NewRow();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Each value is placed by the cell's column index, which lines up with the
                    // columns added above in the same order.
                    dataRow[cell.ColumnIndex] = cell.Value;
                }
                dt.Rows.Add(dataRow);
            }
            return dt;
        }

        private void ckbSoloDifferenze_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ckbSoloDifferenze.Checked == true)
                {
                    // Keeps only rows where a check wrote a reference value. The filter stays on
                    // the view across scans, because a scan clears the rows but keeps the table.
                    _sysDT.DefaultView.RowFilter = "Riferimento is not null";
                }
                else
                {
                    _sysDT.DefaultView.RowFilter = "";
                }
            }
            catch (Exception)
            {

            }
        }

        private void XlsxExportBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // pubica il file in excel
                DSExcelClass dSExcel = new DSExcelClass();
                // The success message is shown only if the export call does not throw. An error
                // is shown instead.
                dSExcel.ExportDataTableToExcel(ConvertDataGridView2Datatable(infoGridView), "sysExcel.xlsx");
                MessageBox.Show("Export in excel completed", "MESSAGE");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Export in excel failed: " + ex.Message, "ERROR");
            }
        }

    }

}

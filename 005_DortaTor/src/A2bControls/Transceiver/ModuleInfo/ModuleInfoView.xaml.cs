/*
 * Code-behind for a WPF user control that turns the values held by its view model into an
 * A2BModuleInfoPolicy request. The two button handlers each build a fresh policy from identity
 * fields, the Tx and Rx channel lists, two optional supporting files and seven integer strings.
 * Each stops with a message box at the first file read or parse that throws. Otherwise both set an
 * action code on the policy, raise the view model's link-request flag and call
 * ModulePropertyChange; the second handler also requires a dump path. Three dialog handlers fill
 * in the file paths the view model holds, sharing one remembered folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Channels.A2B;

namespace A2bControls.Transceiver.ModuleInfo
{ 
    public partial class ModuleInfoView : UserControl 
    {
        /// <summary>
        /// Backing field for ViewModel; it holds the same instance the constructor puts in
        /// DataContext, so the handlers and the XAML bindings work on one object.
        /// </summary>
        private ModuleInfoViewModel viewModel;
        public ModuleInfoViewModel ViewModel {
            get { return viewModel; }
            set { viewModel = value; }
        }
        /// <summary>
        /// Creates the view model before anything reads it, because every handler below
        /// dereferences ViewModel without a null check.
        /// </summary>
        public ModuleInfoView()
        {
			InitializeComponent();
			ViewModel = new ModuleInfoViewModel();
			// XAML bindings resolve against this instance, so values typed into the form are what
			// the handlers read. Assigning ViewModel later does not update DataContext.
			this.DataContext = ViewModel;
		}    
		
        /// <summary>
        /// Handler for the Test button. It copies identity, address, channel maps, both supporting
        /// files and the seven numeric limits into a new policy, then requests a module link with
        /// the action "1" (the SDK programs the module info).
        /// </summary>
        void setTxtValues(object c, RoutedEventArgs e)
		{
            // A new policy replaces the previous one on each click. If a later step returns early,
            // this partly filled policy stays in the view model and no link request is raised.
            ViewModel.ModuleInfoPolicy = new A2BModuleInfoPolicy();
            ViewModel.ModuleInfoPolicy.Version = ViewModel.Version;
            ViewModel.ModuleInfoPolicy.DeviceName = ViewModel.DeviceName;
            ViewModel.ModuleInfoPolicy.VendorID = ViewModel.VendorID;
            ViewModel.ModuleInfoPolicy.EepromAddr = ViewModel.SelectedPnpI2CAddress;
            A2BModuleInfoPolicy.ChannelMap ch = new A2BModuleInfoPolicy.ChannelMap();
            // The count is stored in the policy and also bounds the loop, so TxChannelCnt always
            // equals the number of Tx entries the loop adds.
            ViewModel.ModuleInfoPolicy.TxChannelCnt = ViewModel.Txchannelmap.Count(); 
            for ( int i = 0; i < ViewModel.ModuleInfoPolicy.TxChannelCnt; i++) 
            { 
                // ElementAtOrDefault(i) stays inside the collection here because i is always below
                // the Count taken just above.
                ch.Channelid = ViewModel.Txchannelmap.ElementAtOrDefault(i).Channel;
                ch.GroupId = ViewModel.Txchannelmap.ElementAtOrDefault(i).Groupid;
                ch.Devicetype = ViewModel.Txchannelmap.ElementAtOrDefault(i).SelectedDevType;
                ch.Peritype = ViewModel.Txchannelmap.ElementAtOrDefault(i).SelectedPeriType;
                ViewModel.ModuleInfoPolicy.TxChanneMap.Add(ch);
            } 
            // The Rx list is copied the same way as the Tx list, using the same ChannelMap
            // variable ch.
            ViewModel.ModuleInfoPolicy.RxChannelCnt = ViewModel.Rxchannelmap.Count();
            for ( int i = 0; i < ViewModel.ModuleInfoPolicy.RxChannelCnt; i++) 
            { 
                ch.Channelid = ViewModel.Rxchannelmap.ElementAtOrDefault(i).Channel;
                ch.GroupId = ViewModel.Rxchannelmap.ElementAtOrDefault(i).Groupid;
                ch.Devicetype = ViewModel.Rxchannelmap.ElementAtOrDefault(i).SelectedDevType;
                ch.Peritype = ViewModel.Rxchannelmap.ElementAtOrDefault(i).SelectedPeriType;
                ViewModel.ModuleInfoPolicy.RxChanneMap.Add(ch);
            } 
            try
            {
               // The module info file is optional: with a null or empty path, SupInfo is left as
               // the new policy set it and no message is shown.
               if (ViewModel.ImportTxtFilePathModuleInfoDAT != null && ViewModel.ImportTxtFilePathModuleInfoDAT != "") 
               { 
                   ViewModel.ModuleInfoPolicy.SupInfo = File.ReadAllBytes(ViewModel.ImportTxtFilePathModuleInfoDAT);
               } 
            }
                catch (Exception ex)
            {
                // Any failure from File.ReadAllBytes, such as a missing file or denied access,
                // ends the handler here. The numeric fields below are then never parsed and no
                // request is made.
                MessageBox.Show("The module info file" + ex.ToString());    
                return;
            }
            try
            {
                // The device info file is optional in the same way and fills DevFuncInfo.
                if (ViewModel.ImportTxtFilePathDeviceInfoDAT != null && ViewModel.ImportTxtFilePathDeviceInfoDAT != "") 
                { 
                    ViewModel.ModuleInfoPolicy.DevFuncInfo = File.ReadAllBytes(ViewModel.ImportTxtFilePathDeviceInfoDAT);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The device info file" + ex.ToString());    
                return;
            }
            try
            {
                // Int32.Parse throws on a null, empty or non-integer string and on values outside
                // the Int32 range. For example "12" gives 12, while "1.5" or "3000000000" reaches
                // the catch.
                ViewModel.ModuleInfoPolicy.MinPowerReq = Int32.Parse(ViewModel.MinPowerReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Minimum power file" + ex.ToString());    
                return;
            }
            try
            {
                // Each limit is parsed in its own try block, so the message box names the first
                // field that failed. The parse order is the same in both handlers.
                ViewModel.ModuleInfoPolicy.MaxPowerReq = Int32.Parse(ViewModel.MaxPowerReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Maximum power file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.CurrentReq = Int32.Parse(ViewModel.CurrentReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Current file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.SPIMaxUpDTReq = Int32.Parse(ViewModel.SPIMaxUpDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMaxUpDT file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.SPIMaxDownDTReq = Int32.Parse(ViewModel.SPIMaxDownDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMaxDownDT file" + ex.ToString());    
                return;
            }
			try
            {
                ViewModel.ModuleInfoPolicy.SPIMinUpDTReq = Int32.Parse(ViewModel.SPIMinUpDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMinUpDT file" + ex.ToString());    
                return;
            }
			try
            {
                ViewModel.ModuleInfoPolicy.SPIMinDownDTReq = Int32.Parse(ViewModel.SPIMinDownDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMinDownDT file" + ex.ToString());    
                return;
            }
			// The three path fields on the policy are cleared for this action, so only the byte
			// contents read above are passed on.
			ViewModel.ModuleInfoPolicy.ModuleInfoDatDumpPath = "";
			ViewModel.ModuleInfoPolicy.ImportTxtFilePathDeviceInfoDAT = "";
			ViewModel.ModuleInfoPolicy.ImportTxtFilePathModuleInfoDAT = "";
			ViewModel.ModuleInfoPolicy.Action = "1";
            // The flag is set before ModulePropertyChange is called, so it is already true when
            // that call runs.
            ViewModel._bEnModuleLinkRequest = true;
            ViewModel.ModulePropertyChange();
        } 
		
		/// <summary>
		/// Handler for the Dump button. It builds the policy the same way as the Test handler, then
		/// also needs a dump file path before requesting action "3" (the SDK dumps the module info to it).
		/// </summary>
		void setThresholdValues(object c, RoutedEventArgs e)
		{
            // Steps up to the dump path check repeat the first handler's, with the same early
            // returns on each read or parse failure.
            ViewModel.ModuleInfoPolicy = new A2BModuleInfoPolicy();
            ViewModel.ModuleInfoPolicy.Version = ViewModel.Version;
            ViewModel.ModuleInfoPolicy.DeviceName = ViewModel.DeviceName;
            ViewModel.ModuleInfoPolicy.VendorID = ViewModel.VendorID;
            ViewModel.ModuleInfoPolicy.EepromAddr = ViewModel.SelectedPnpI2CAddress;
            A2BModuleInfoPolicy.ChannelMap ch = new A2BModuleInfoPolicy.ChannelMap();
            ViewModel.ModuleInfoPolicy.TxChannelCnt = ViewModel.Txchannelmap.Count(); 
            for ( int i = 0; i < ViewModel.ModuleInfoPolicy.TxChannelCnt; i++) 
            { 
                ch.Channelid = ViewModel.Txchannelmap.ElementAtOrDefault(i).Channel;
                ch.GroupId = ViewModel.Txchannelmap.ElementAtOrDefault(i).Groupid;
                ch.Devicetype = ViewModel.Txchannelmap.ElementAtOrDefault(i).SelectedDevType;
                ch.Peritype = ViewModel.Txchannelmap.ElementAtOrDefault(i).SelectedPeriType;
                ViewModel.ModuleInfoPolicy.TxChanneMap.Add(ch);
            } 
            ViewModel.ModuleInfoPolicy.RxChannelCnt = ViewModel.Rxchannelmap.Count();
            for ( int i = 0; i < ViewModel.ModuleInfoPolicy.RxChannelCnt; i++) 
            { 
                ch.Channelid = ViewModel.Rxchannelmap.ElementAtOrDefault(i).Channel;
                ch.GroupId = ViewModel.Rxchannelmap.ElementAtOrDefault(i).Groupid;
                ch.Devicetype = ViewModel.Rxchannelmap.ElementAtOrDefault(i).SelectedDevType;
                ch.Peritype = ViewModel.Rxchannelmap.ElementAtOrDefault(i).SelectedPeriType;
                ViewModel.ModuleInfoPolicy.RxChanneMap.Add(ch);
            } 
            try
            {
               if (ViewModel.ImportTxtFilePathModuleInfoDAT != null && ViewModel.ImportTxtFilePathModuleInfoDAT != "") 
               { 
                   ViewModel.ModuleInfoPolicy.SupInfo = File.ReadAllBytes(ViewModel.ImportTxtFilePathModuleInfoDAT);
               } 
            }
                catch (Exception ex)
            {
                MessageBox.Show("The module info file" + ex.ToString());    
                return;
            }
            try
            {
                if (ViewModel.ImportTxtFilePathDeviceInfoDAT != null && ViewModel.ImportTxtFilePathDeviceInfoDAT != "") 
                { 
                    // Unlike the first handler, this one keeps both import paths on the policy.
                    // They are copied only inside this branch, so with no device info path neither
                    // path is copied, even when a module info file was read.
                    ViewModel.ModuleInfoPolicy.DevFuncInfo = File.ReadAllBytes(ViewModel.ImportTxtFilePathDeviceInfoDAT);
                    ViewModel.ModuleInfoPolicy.ImportTxtFilePathDeviceInfoDAT = ViewModel.ImportTxtFilePathDeviceInfoDAT;
				    ViewModel.ModuleInfoPolicy.ImportTxtFilePathModuleInfoDAT = ViewModel.ImportTxtFilePathModuleInfoDAT;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The device info file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.MinPowerReq = Int32.Parse(ViewModel.MinPowerReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Minimum power file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.MaxPowerReq = Int32.Parse(ViewModel.MaxPowerReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Maximum power file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.CurrentReq = Int32.Parse(ViewModel.CurrentReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Current file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.SPIMaxUpDTReq = Int32.Parse(ViewModel.SPIMaxUpDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMaxUpDT file" + ex.ToString());    
                return;
            }
            try
            {
                ViewModel.ModuleInfoPolicy.SPIMaxDownDTReq = Int32.Parse(ViewModel.SPIMaxDownDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMaxDownDT file" + ex.ToString());    
                return;
            }
			try
            {
                ViewModel.ModuleInfoPolicy.SPIMinUpDTReq = Int32.Parse(ViewModel.SPIMinUpDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMinUpDT file" + ex.ToString());    
                return;
            }
			try
            {
                ViewModel.ModuleInfoPolicy.SPIMinDownDTReq = Int32.Parse(ViewModel.SPIMinDownDTReq);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The SPIMinDownDT file" + ex.ToString());    
                return;
            }
			try
			{
				// Only null is rejected here; an empty string passes and is sent as the dump path.
				if (ViewModel.ModuleInfoDatDumpPath != null) 
				{ 
					ViewModel.ModuleInfoPolicy.ModuleInfoDatDumpPath = ViewModel.ModuleInfoDatDumpPath;
					// Action "3" and the link request are set only after a dump path is accepted.
					// Without a path, the built policy stays in the view model but no request is
					// raised.
					ViewModel.ModuleInfoPolicy.Action = "3";
					ViewModel._bEnModuleLinkRequest = true;
					ViewModel.ModulePropertyChange(); 
				} 
				else
				{ 
					MessageBox.Show("Dump file path cannot be NULL");   
				}
			}
			catch (Exception ex)
			{
                // Reached only if something inside the try above throws, for example during
                // ModulePropertyChange; the message text is the same as for a null path.
                MessageBox.Show("Dump file path cannot be NULL" + ex.ToString()); 
			}
        }	
		
		// create the file dialog box and the the file location for dump text
		void getTxtDumpFilePath(object c, RoutedEventArgs e)
		{
            // The chosen path is only stored in the view model; the file is not created or written
            // in this handler.
            System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            // The suggested name is "A2BModuleInfo" followed by the current Version; for a Version
            // of "2" the dialog shows "A2BModuleInfo2".
            saveFileDlg.FileName = "A2BModuleInfo" + ViewModel.Version; 
            saveFileDlg.Filter = "|*.dat"; 
			// All three dialogs use the key "A2BModuleInfoFolder", so a folder chosen in any one
			// of them becomes the starting folder of the others.
			saveFileDlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("A2BModuleInfoFolder");
            // If the dialog is cancelled, both the stored folder and the previous dump path stay
            // as they were.
            if (saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
				FolderHistoryHelper.UpdateLastUsedFolder("A2BModuleInfoFolder", Path.GetDirectoryName(saveFileDlg.FileName));
				ViewModel.ModuleInfoDatDumpPath = saveFileDlg.FileName;
            }
		}

		/// <summary>
		/// Lets the user choose the file whose bytes the button handlers read into SupInfo, with a
		/// suggested default name.
		/// </summary>
		void getModuleInfoDatPath(object c, RoutedEventArgs e)
		{
			System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.FileName = "SUPPORTING_BLOCK_LF_1.dat";
            openFileDlg.Filter = "|*.dat"; 
			openFileDlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("A2BModuleInfoFolder");
            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
            { 
				FolderHistoryHelper.UpdateLastUsedFolder("A2BModuleInfoFolder", Path.GetDirectoryName(openFileDlg.FileName));
                // Only the path is stored; the file is read later, when a button handler runs, so
                // changes to the file after this choice are still picked up.
                ViewModel.ImportTxtFilePathModuleInfoDAT = openFileDlg.FileName; 
            }
		}				
		
		/// <summary>
		/// Lets the user choose the file whose bytes the button handlers read into DevFuncInfo; it
		/// works the same way as getModuleInfoDatPath.
		/// </summary>
		void getDeviceInfoDatPath(object c, RoutedEventArgs e)
		{
			System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.FileName = "SUPPORTING_BLOCK_HF_1.dat";
            openFileDlg.Filter = "|*.dat"; 
			openFileDlg.InitialDirectory = FolderHistoryHelper.ReadLastUsedFolder("A2BModuleInfoFolder");
            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
            { 
				FolderHistoryHelper.UpdateLastUsedFolder("A2BModuleInfoFolder", Path.GetDirectoryName(openFileDlg.FileName));
                ViewModel.ImportTxtFilePathDeviceInfoDAT = openFileDlg.FileName; 
            }
		}
	}
}

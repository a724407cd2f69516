namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.RegView
{
  using System;
  using System.Collections.Generic;
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Documents;
  using System.Windows.Input;
  using System.Windows.Media.Animation;
  using System.Windows.Media.Imaging;
  using System.Windows.Markup;
  using System.Text.RegularExpressions;
  using A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents;
  using DortaTor.A2bSdk.Extension.TrxInfo;
  using DortaTor.A2bSdk.RegModel;
  using System.Globalization;
  using System.Windows.Media.Imaging;
  using A2B.A2bControls.Transceiver.BaseViewModels.RegisterView;
  using System.ComponentModel;

  public  partial class RegisterView : UserControl, IComponentConnector
  {
    private RegisterViewModel viewModel;   //- Object for Register View Model                                                             
    private List<aA2BRegsstruct> regPropBitInformation; //- List for handling Bit Information
    private A2b242xRegModel regDb; //- A2b242x Register DB
    private List<TextBox> regEditorValues;    // - A2b242x editor Values to be updated
    private List<int> newElements; // Selected Register Addresses    
    private Dictionary<int, int> prevElementsValuesDict; // Previous Register Value for Restoring       
    private List<CheckBox> regCheckBoxes; // Register check Box Values   
    private List<int> allRegAddress; // All Register Addresses in the Current Tab    
    private List<int> regValues; // Register Addresses of All Tabs    
    private List<int> exclusionList; // Excluded Register Addresses
    private bool enblBtnDwnld; // Enable Download button    
    private bool enblBtnUplod; // Enable Upload button           
    private bool _chkSelAllRegsAllTabs; // chkSelAllRegsAllTabs
    private bool _chkSelAllRegs; //chkSelAllRegs
    private int _preNum = 0;
    private CurrentTabInfo regDisplayTabInfo;  // Register Information Structure   

    public RegisterViewModel regViewModel    // Getter and Setter for RegisterViewModel
    {
      get { return viewModel; }
      set { viewModel = value; }
    }    

    public RegisterView()
    {    
      regDb = DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo._regMainNodeAd242xModel; //- Getting the Register Information                
      regEditorValues = new List<TextBox>();
      newElements = new List<int>();
      prevElementsValuesDict = new Dictionary<int, int>(); 
      regCheckBoxes = new List<CheckBox>();    
      regValues = new List<int>();
      allRegAddress = new List<int>();
      enblBtnDwnld = true;
      enblBtnUplod = true;
      InitializeComponent();      
      regViewModel = new RegisterViewModel();
      this.DataContext = regViewModel;
      // DataContext was just set to regViewModel, so this cast always succeeds and both names
      // refer to the same object.
      RegisterViewModel local = (RegisterViewModel)this.DataContext;
      local.updateView += new EventHandler<ChangeRegisterview>(this.UpdateGUIWithNewRegisterVal);
      local.updateAddrValMap += new EventHandler<ChangeRegisterview>(this.MapRegAddrToVal);
      local.nodeType = DisplayStrings.NodeTypes.tmdtx6afYS<string>(3538);
      // Each transceiver trigger from the view model rebuilds the whole view for the current
      // variant.
      regViewModel.TrxTrig += new BaseRegViewModel.UpdateRegisters(ResetRegView);      
      regPropBitInformation = new List<aA2BRegsstruct>();
      DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.VariantInfo.PopulateAd2425BitInfo(ref regPropBitInformation);
    }

    // Register addresses excluded from display for the current variant
    private List<int> excList
    {
      get { return exclusionList; }
      set { exclusionList = value; }
    }

    public bool enblbtnDownload
    {
      get { return enblBtnDwnld; }
      set { enblBtnDwnld = value; }
    }

    public bool enblbtnUpload
    {
      get { return enblBtnUplod; }
      set { enblBtnUplod = value; }
    }

    public bool chkSelAllRegsAllTabs
    {
      get { return this._chkSelAllRegsAllTabs; }
      set { this._chkSelAllRegsAllTabs = value; }
    }

    public bool chkSelAllRegs
    {
      get { return this._chkSelAllRegs; }
      set { this._chkSelAllRegs = value; }
    }

    #region Import or Export Control
    private void OnImportControlTapped(object sender, MouseButtonEventArgs e)
    {
      this.regViewModel.ImportRegisters();
    }

    private void OnExportButtonTapped(object sender, MouseButtonEventArgs e)
    {
      this.regViewModel.ExportRegisters();
    }    
    #endregion

    #region User Read \ Write Button Click
    // Method to Perform Read Operation In Registers
    private void btnRead_Click(object sender, RoutedEventArgs e)
    {
      // The view model receives the live selection list itself, so later selection changes in this
      // view are seen through the same list.
      regViewModel.regToRead = newElements;      
    }

    // Method to Perform Write Operation In Registers
    private void btnWrite_Click(object sender, RoutedEventArgs e)
    {
      regViewModel.regToWrite = newElements;     
    }
    #endregion

    #region Initialization and Register Updation for GUI
    // Method to Rebuild the Register View
    private void RefreshRegView()
    {
      // Indexes are reset before the tabs are rebuilt. AddTabs then selects the first tab and
      // register, which replaces these values.
      regDisplayTabInfo.currTabIndex = -1; // Current Selected Tab Index
      regDisplayTabInfo.currRegIndex = -1; // Current Selected Register Index
      regDisplayTabInfo.currRegVal = 0;    // Current Register Value
      regDisplayTabInfo.currNoOfBits = 8;  // Current Number Of Bits
      regDisplayTabInfo.currExclusionList = new List<int>(); // Current Exclusion List
      // A fresh model is built on each reset, and the view model's map is replaced with its
      // values, so earlier edits are dropped.
      regDb = new A2b242xRegModel(-1); // Calling the A2b242x Model
      regViewModel.aA2BAddrRegValMap = regDb.Get242xRegModel(); // Getting the Register Values in the Map
      regDb.Configure_Master_Reg(); // Configuring the Main Node as Master
      

      // For these variants, the initial bit layouts are replaced by the variant's own layouts
      // before any tab is drawn.
      if (regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21058) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21074))
      {
        regPropBitInformation.Clear();
        DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.VariantInfo.PopulateAD232xBitInfo(ref regPropBitInformation);
      }

      AddTabs(); //  Calling Method to Add Register Tabs 
      UpdateAllRegAddresses();// Updating Register Addresses
    }

    // Method to Add Register Tabs
    private void AddTabs()
    {
      stackTabs.Children.Clear();
      foreach (aA2BRegDB regDbSet in regDb.RegDB)
      {
        if (regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20946) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20962) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20978))
        {
          // For the listed variants, groups whose name contains this text get no tab. The flag is
          // set on the shared DB entry and is not restored by this loop.
          if (regDbSet.aGrpName.Contains(DisplayStrings.registerGroups.tmdtx6afYS<string>(33992)))
          {
            regDbSet.isTabReq = false;
          }
        }

        if (regDbSet.isTabReq)
        {
          RadioButton tab = new RadioButton();
          //- Style of Tabs
          tab.Style = this.Resources["btngroup"] as Style;
          tab.Content = regDbSet.aGrpName;
          tab.Click += new RoutedEventHandler(OnTabNameClicked);          
            stackTabs.Children.Add(tab);
        }
      }

      // Simulating Click Action to the First of Tab
      OnTabNameClicked(stackTabs.Children[0] as RadioButton, null);
    }

    // Method to Refresh the Register List Tab; Populating the Register List in the GridView    
    private void PopulateRegisterList()
    {
      //- Clearing Regsiter address list and adding them with current tab contents
      allRegAddress.Clear();      
      int viewRow = 0;
      int regValueCounter = 0;

      //- Clearing Display Values
      regionRegList.Children.Clear();
      regionRegList.RowDefinitions.Clear();

      //- Getting the Registers from the selected Index
      aA2BRegDB aRegisterTab = regDb.RegDB[regDisplayTabInfo.currTabIndex];

      //- Loop to iterate through the registers from the selected Index
      for (int i = 0; i < aRegisterTab.aRegisters[0].Count; i++)
      {
        aA2BRegsstruct currentReg = aRegisterTab.aRegisters[0][i];

        //- Populating the Exclusion Management
        if (!excList.Contains((int)currentReg.nRegAddr))
        {
          //- Adding address to all Register Address
          allRegAddress.Add((int)currentReg.nRegAddr);

       
          //- Assigning new Row
          regionRegList.RowDefinitions.Add(new RowDefinition());
          regionRegList.RowDefinitions[viewRow].Height = new GridLength(25);

          //- Creating New CheckBox for Adding
          CheckBox regCheckBox = new CheckBox();
          regionRegList.Children.Add(regCheckBox);
          Grid.SetRow(regCheckBox, viewRow);
          Grid.SetColumn(regCheckBox, 0);
          regCheckBox.Name = DisplayStrings.Misc.tmdtx6afYS<string>(256) + Convert.ToString(currentReg.nRegAddr);
          regCheckBox.Style = this.Resources["checkbox"] as Style;
          regCheckBox.Click += new RoutedEventHandler(OnRegisterSelected);

          //- Binding the check all box and current register check box
          //- Could have been done during populating the register checkboxes
          regCheckBox.IsChecked = chkSelAllReg.IsChecked;

          regCheckBoxes.Add(regCheckBox);

          //- Creating New RadioButton for Register Name          
          RadioButton regName = new RadioButton();
          regionRegList.Children.Add(regName);
          Grid.SetRow(regName, viewRow);
          Grid.SetColumn(regName, 1);          
            regName.Style = this.Resources["radiobutton"] as Style;
          regName.Name = DisplayStrings.Misc.tmdtx6afYS<string>(256) + currentReg.aReg.ToString();
          regName.Content = currentReg.aReg;
          regName.Click += new RoutedEventHandler(OnRegisterClick);

          //- Creating New Label for Register Address          
          Label regAddr = new Label();
          regionRegList.Children.Add(regAddr);
          Grid.SetRow(regAddr, viewRow);
          Grid.SetColumn(regAddr, 2);          
            regAddr.Style = this.Resources["label1"] as Style;
          regAddr.Content = DisplayStrings.Misc.tmdtx6afYS<string>(28846) + currentReg.nRegAddr.ToString(DisplayStrings.Misc.tmdtx6afYS<string>(28852));
          regAddr.VerticalContentAlignment = VerticalAlignment.Top;

          //- Creating Border for Register Display. Border is Preferred to match across different columns.
          //- Combo Box Has Height Variation
          Border regBorder = new Border();
          regBorder.Style = this.Resources["RegisterAddrBorder"] as Style;
          regBorder.IsEnabled = !currentReg.isReadOnly;
          

        //- Creating New TextBox for Register Value          
        TextBox regValue = new TextBox();                    
          regionRegList.Children.Add(regBorder);
          regBorder.Child = regValue;
          Grid.SetRow(regBorder, viewRow);
          Grid.SetColumn(regBorder, 3);
          regValue.Style = this.Resources["combobox2"] as Style;
          Grid.SetRow(regValue, viewRow);
          Grid.SetColumn(regValue, 4);
          regValue.IsReadOnly = currentReg.isReadOnly;
          regValue.Name = DisplayStrings.Misc.tmdtx6afYS<string>(256) + currentReg.nRegAddr.ToString();
          regValue.Text = DisplayStrings.Misc.tmdtx6afYS<string>(628) + CurrentRegisterValue(regValueCounter, regViewModel.aA2BAddrRegValMap[currentReg.nRegAddr].nCurrRegVal.ToString()).ToString(DisplayStrings.Misc.tmdtx6afYS<string>(4354));
          regValue.PreviewKeyDown += new KeyEventHandler(mytext_PreviewKeyDown_event);
          regValue.PreviewTextInput += new TextCompositionEventHandler(mytext_PreviewTextInput_event);
          regEditorValues.Add(regValue); // Adding the Regiter Value to List   

          // The length allows a two-character prefix plus one hex digit per four bits, so an 8-bit
          // register gives 2 + 8 / 4 = 4 characters. The input handler treats reaching this length
          // as a complete value.
          regValue.MaxLength = 2 + regDisplayTabInfo.currNoOfBits / 4;

          //- Simulating Click Action to the First Register
          if (viewRow == 0)
          {
            // The first visible row is selected, so the bit display always has a current register
            // after the list is rebuilt.
            regName.IsChecked = true;
            OnRegisterClick(regName, null);
            }


          viewRow++;
        }
				// This counter advances for every register, excluded or not, so it stays a DB
				// index. It is passed to CurrentRegisterValue, which indexes the DB list and not
				// the grid rows.
				regValueCounter++;
      }
    }

    // Method to Update Register Addresses on all Tabs
    private void UpdateAllRegAddresses()
    {
      aA2BRegDB[] allTabs = DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo._regMainNodeAd242xModel.GetRegDbSet();
      regValues.Clear();

      //- Iteration to go through all the tabs
      for (int tabIndex = 0; tabIndex < allTabs.Length; tabIndex++)
      {
        // The loop bound comes from the shared model's tab set, but the indexing uses regDb. Both
        // must hold the same number of tabs.
        aA2BRegDB aRegisterTab = regDb.RegDB[tabIndex];

        //- Loop through the registers in the selected tab
        for (int i = 0; i < aRegisterTab.aRegisters[0].Count; i++)
        {
          if (aRegisterTab.isTabReq && !excList.Contains((int)aRegisterTab.aRegisters[0][i].nRegAddr))
          {
            regValues.Add((int)aRegisterTab.aRegisters[0][i].nRegAddr);
          }
        }
      }
    }
    #endregion

    #region Register Value \ Address \ Bit Management
    // Method to Refresh the Register Value
    public void PopulateUpdatedRegisters(string regName, uint val)
    {
      string regUpd = regName;
      uint check = 0;
      int rowNum = 0;

      // The update runs only when a value editor in the current tab has this name.
      if (regEditorValues.Any(x => x.Name == regUpd))
      {
        foreach (var item in regionRegList.Children)
        {
          if (item is CheckBox && (item as CheckBox).Name == regUpd)
          {
            rowNum = Grid.GetRow((item as CheckBox));
            rowNum = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].IndexOf(regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].FirstOrDefault(x => x.nRegAddr == allRegAddress[rowNum]));
            check = CurrentRegisterValue(rowNum, val.ToString());

            uint regAddr = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][rowNum].nRegAddr;
            regViewModel.aA2BAddrRegValMap[regAddr].nCurrRegVal = check;

            foreach (var item1 in regEditorValues.Where(x => x.Name == regUpd))
            {
              item1.Text = DisplayStrings.Misc.tmdtx6afYS<string>(628) + check.ToString(DisplayStrings.Misc.tmdtx6afYS<string>(4354));
            }

            updateRegBitDis();
          }
        }
      }

    }

    // Method to Refresh the Register Bits
    public void RefreshRegBitInfo()
    {
      updateRegBitDis();
    }

    // Method to Update the Register Bit
    private void updateRegBitDis()
    {
      aA2BRegsstruct aRegformation;
      uint val;

      regionBitPos.Children.Clear();
      regionBitSet.Children.Clear();

      BitPosMethod();
      // The value comes from the address-to-value map, while the bit layout may be replaced below
      // by the variant's own layout for the same address.
      val = regViewModel.aA2BAddrRegValMap[regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][regDisplayTabInfo.currRegIndex].nRegAddr].nCurrRegVal;
      aRegformation = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][regDisplayTabInfo.currRegIndex];

      if (regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20946) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20962) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20978) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21074) || regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21058))
      {
        // The DB entry is kept when the variant list has no layout for this address.
        if (regPropBitInformation.Any(x => x.nRegAddr == aRegformation.nRegAddr))
        {
          aRegformation = regPropBitInformation.FirstOrDefault(x => x.nRegAddr == aRegformation.nRegAddr);
        }
      }

      RegViewFunctions(aRegformation, val);
    }

    // Method to Update Values Based on Register Values
    private void RegViewFunctions(aA2BRegsstruct regSftReg, uint value)
    {      
      string bitPosUpdate = DisplayStrings.registerGroups.tmdtx6afYS<string>(34004);

      //- Iterating through the Bit Width
      foreach (aA2BRegBitsstruct regbitwidth in regSftReg.aBitFields)
      {
        int tempBitWidth = regbitwidth.nWidth;
        // Each field shows at most 8 checkboxes. A wider field would otherwise index past the
        // 8-bit display built by BitPosMethod.
        if (regbitwidth.nWidth > 8)
        {
          tempBitWidth = 8;
        }

        //- Iterating through the Bit Numbers
        for (int i = regbitwidth.nBitnum; i < regbitwidth.nBitnum + tempBitWidth; i++)
        {
          //- Enables the Bit Field Display
          if (regbitwidth.isPublic)
          {
            ((regionBitSet.Children[regDisplayTabInfo.currNoOfBits - i - 1] as CheckBox).IsEnabled) = true;
          }
          //- To deactivate buttons in case of 1 and R dont work 
          if (regbitwidth.sAccess == DisplayStrings.registerGroups.tmdtx6afYS<string>(28940))
          {
            (regionBitSet.Children[regDisplayTabInfo.currNoOfBits - i - 1] as CheckBox).IsHitTestVisible = false;
            (regionBitSet.Children[regDisplayTabInfo.currNoOfBits - i - 1] as CheckBox).IsTabStop = false;
          }
          (regionBitSet.Children[regDisplayTabInfo.currNoOfBits - i - 1] as CheckBox).IsChecked = ((value & (1 << i)) == (1 << i));
        }
      }

      regionRegDsp.Text = regSftReg.sRegDoc;

      if (regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(20946))
      {
        if (regSftReg.nRegAddr == 0x20 || regSftReg.nRegAddr == 0x41)
        {
          bitPosUpdate = DisplayStrings.registerGroups.tmdtx6afYS<string>(34106);
        }
      }

      if (regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21058) ||
          regViewModel.TrxVariant == DisplayStrings.TrxVariants.tmdtx6afYS<string>(21074))
      {
        if (regSftReg.nRegAddr == 0x3F || regSftReg.nRegAddr == 0x52)
        {
          bitPosUpdate = DisplayStrings.registerGroups.tmdtx6afYS<string>(34208);
        }
      }


      // The image path is built from a prefix, which some variant and register pairs change, the
      // register UID and a fixed suffix.
      regionImage.Source = new BitmapImage(new Uri(bitPosUpdate + regSftReg.aRegUID + DisplayStrings.registerGroups.tmdtx6afYS<string>(29050), UriKind.Relative));
      // This records the DB value of the register, not the value from the map that is shown in the
      // bits.
      regDisplayTabInfo.currRegVal = regSftReg.nRegVal;
    }

    // Method to Update the Bit Positions
    private void BitPosMethod()
    {
      // One caption label and one bit checkbox are created per bit, both in MSB-first order. Bit
      // checkboxes start disabled and are enabled only for public fields.
      for (int positionCount = 0; positionCount < regDisplayTabInfo.currNoOfBits; positionCount++)
      {
        //- Populating the Bit Position numbers in the Caption section
        Label rectgrp = new Label();
        rectgrp.Style = this.Resources["label2"] as Style;
        rectgrp.Content = (regDisplayTabInfo.currNoOfBits - positionCount - 1).ToString();
        regionBitPos.Children.Add(rectgrp);

        //- Populating the Bit Position numbers in the Indentifier section
        CheckBox rectng = new CheckBox();
        rectng.Style = this.Resources["checkbox2"] as Style;
        rectng.Click += new RoutedEventHandler(rectB_Click);
        rectng.IsEnabled = false;
        regionBitSet.Children.Add(rectng);
      }
    }
    #endregion

    #region Events on Control, Buttons and Tabs
    // Method for Handling Change in the Status check All Bit for ALl Tab
    private void chkSelAllRegAllTab_Click(object sender, RoutedEventArgs e)
    {
      // While all tabs are selected, the per-tab box mirrors that state and is locked, so the two
      // selections cannot disagree.
      chkSelAllReg.IsEnabled = !chkSelAllRegAllTab.IsChecked.Value;
      chkSelAllReg.IsChecked = chkSelAllRegAllTab.IsChecked.Value;
      SelectAllInDisplayedTabs(chkSelAllRegAllTab.IsChecked.Value);
    }

    // Method for Handling Change in the Status of Check Box for Select All
    private void chkSelAllReg_Click(object sender, RoutedEventArgs e)
    {
      SelectingAllRegisters(chkSelAllReg.IsChecked.Value);
    }

    // Method for Handling the Value Change in the Registers and Performing Edit Operation
    private void mytext_PreviewTextInput_event(object sender, TextCompositionEventArgs e)
    {
      TextBox myTemp = (TextBox)sender;
      string myStr = myTemp.Text;
      // The name is a one-character prefix followed by the decimal register address.
      string regName = myTemp.Name.Substring(1);
      int rowNum = Grid.GetRow(((Border)myTemp.Parent));
        Regex reg = new Regex(@"[^0-9a-f]+");

      //- Identifying the Row Number where the Register Specific Value has to be Updated
      rowNum = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].IndexOf(regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].FirstOrDefault(x => x.nRegAddr == allRegAddress[rowNum]));

      //- Checking whether the user input holds non hex characters
      bool nonHex = reg.IsMatch(e.Text);
      e.Handled = reg.IsMatch(e.Text.ToLower());
      //- Inserting the typed text at the caret
      if ((object)e != null && nonHex != true)
      {
        // PreviewTextInput fires before the TextBox applies the keystroke, so the pending
        // character is inserted at the caret to build the text as it will look after the edit.
        myStr = myStr.Insert(myTemp.CaretIndex, e.Text);
      }

      //- Parsing the value and updating once all digits are entered
      if (nonHex != true)
      {
        // The hex digits are taken from after the 'x' of the prefix. This relies on the prefix
        // kept intact by the PreviewKeyDown handler.
        uint inputTextVal = uint.Parse(myStr.Split(new char[] { 'x' })[1], System.Globalization.NumberStyles.HexNumber);

        // The value is committed only once the text reaches full length, prefix plus all digits.
        // Shorter text is parsed but left unapplied, so a partly typed value never reaches the map
        // or the device model.
        if (myStr.Length == 2 + regDisplayTabInfo.currNoOfBits / 4)
        {
          inputTextVal = CurrentRegisterValue(rowNum, inputTextVal.ToString());
          regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][rowNum].nRegVal = inputTextVal;
          regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName)].nCurrRegVal = inputTextVal;
          myTemp.Text = DisplayStrings.Misc.tmdtx6afYS<string>(628) + inputTextVal.ToString(DisplayStrings.Misc.tmdtx6afYS<string>(4354));

          //- Updating the Bit Positions          
          if (rowNum == regDisplayTabInfo.currRegIndex)
          {
            updateRegBitDis();
          }

          //- Updating the View Model
          regViewModel.regAddress = Convert.ToInt32(regName);
          regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName)].nCurrRegVal;
        }
      }
    }

    // Method to Calculate the Register Value
    private uint CurrentRegisterValue(int rowNumber, string checkVal)
    {
      //- List of items which are not used to calculate the Reg Values
      List<int> bits = new List<int>();
      uint finalRegVal = Convert.ToUInt32(checkVal);
      int numer;
      for (int check = 0; check < regDisplayTabInfo.currNoOfBits; check++)
      {
        bits.Add(check);
      }
      numer = 0;
      aA2BRegsstruct regFormation = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][rowNumber];

      //- Checking for the formation address
      if (regPropBitInformation.Any(x => x.nRegAddr == regFormation.nRegAddr))
      {
        regFormation = regPropBitInformation.FirstOrDefault(x => x.nRegAddr == regFormation.nRegAddr);
      }
      else
      {
        regFormation = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][rowNumber];
      }

      //- Removing the Bits which are not used
      foreach (aA2BRegBitsstruct item in regFormation.aBitFields)
      {
        for (int i = item.nBitnum; i < item.nBitnum + item.nWidth; i++)
        {
          if (item.isPublic)
          {
            bits.Remove(i);
            numer = numer | (1 << i);
          }
        }
      }

      // Only bits that belong to public fields survive the mask. For example, if public fields
      // cover bits 0-3, the mask is 0x0F, and an input of 0xA7 becomes 0x07. A register with no
      // public fields always yields 0.
      finalRegVal = finalRegVal & (uint)numer;
      return finalRegVal;
    }

    // Method for Handling Bit Change
    private void rectB_Click(object sender, RoutedEventArgs e)
    {
      //- Getting the Bit number on which the check box edit has been performed
      int bitPostion = regionBitSet.Children.IndexOf(sender as CheckBox);

    // Getting the Address of the Register on which we are performing the bit edit operations
      uint regAddr = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0][regDisplayTabInfo.currRegIndex].nRegAddr;
      // IndexOf returns -1 when the sender is not one of the bit checkboxes. Such clicks are
      // ignored.
      if (bitPostion >= 0)
      {
        try
        {
          // This reverses the MSB-first layout: child index 0 with 8 bits becomes bit 7.
          bitPostion = regDisplayTabInfo.currNoOfBits - bitPostion - 1;

          //- Updating the bit change
          regViewModel.aA2BAddrRegValMap[regAddr].nCurrRegVal ^= (uint)(1 << bitPostion);

          //- Displaying the changed result in the Text Box
          ((TextBox)((Border)regionRegList.Children.Cast<UIElement>()
            .Where(x => Grid.GetRow(x) == regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0]
            .Where(y => !excList.Contains((int)y.nRegAddr)).ToList()
            .IndexOf(regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].FirstOrDefault(y => y.nRegAddr == regAddr))
            && Grid.GetColumn(x) == 3)
            .FirstOrDefault()).Child).Text = DisplayStrings.Misc.tmdtx6afYS<string>(628) + regViewModel.aA2BAddrRegValMap[regAddr].nCurrRegVal.ToString(DisplayStrings.Misc.tmdtx6afYS<string>(4354));

          regViewModel.regAddress = Convert.ToInt32(regAddr);
          regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[regAddr].nCurrRegVal;
        }
        catch { }
      }
    }

    // Method to identify the Row Modification in Grid View
    private void OnRegisterClick(object sender, RoutedEventArgs e)
    {
      int dataIndex = Grid.GetRow((sender as RadioButton));
      if (dataIndex >= 0 && dataIndex < regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].Count)
      {
        // The row is translated to a DB index by address, as in the text input handler, because
        // excluded registers occupy no grid row. currRegIndex is always a DB index, not a row.
        regDisplayTabInfo.currRegIndex = regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].IndexOf(regDb.RegDB[regDisplayTabInfo.currTabIndex].aRegisters[0].FirstOrDefault(x => (x.nRegAddr == allRegAddress[dataIndex])));
        updateRegBitDis(); // Calling Method to Update the Bit Dispaly
      }
    }

    // handling the tab selection change
    private void OnTabNameClicked(object sender, RoutedEventArgs e)
    {
      RadioButton tab = sender as RadioButton;      
      regCheckBoxes.Clear();
      int tabIndex = -1; // Tab index

      //- Getting the tab Index from the Register DB Description
      for (int i = 0; i < regDb.RegDB.Length; i++)
      {
        if ((string)regDb.RegDB[i].aGrpName == (string)tab.Content)
        {
          tabIndex = i;
          break;
        }
      }

      if (tabIndex != -1)
      {
        regDisplayTabInfo.currTabIndex = tabIndex;
        // Selections persist across tab switches only while the all-tabs box is checked.
        // Otherwise, switching tabs drops the current selection.
        if (!chkSelAllRegAllTab.IsChecked.Value)
        {
          chkSelAllReg.IsChecked = false;
          newElements.Clear();
          _preNum = regDisplayTabInfo.currTabIndex;
        }         
            PopulateRegisterList();
        tab.IsChecked = true;
      }
    }

    // Method to keep the hex prefix of the value from being edited
    private void mytext_PreviewKeyDown_event(object sender, KeyEventArgs e)
    {
      TextBox txt = (TextBox)sender;
      // The caret may not enter the two-character prefix, and Backspace at position 2 would delete
      // its last character. Both cases are swallowed, so the prefix survives editing and the hex
      // parse after 'x' still finds it.
      if (txt.CaretIndex < 2 || (txt.CaretIndex == 2 && e.Key == System.Windows.Input.Key.Back))
      {
        e.Handled = true;
      }
    }

    // Method for Check box Event in Register Display
    private void OnRegisterSelected(object sender, RoutedEventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      // The register address is read from the text after the first underscore in the checkbox
      // name, so the name prefix must hold exactly one underscore before the address.
      int SelectedIndex = Convert.ToInt32((sender as CheckBox).Name.Split(new char[] { '_' })[1]);
      if (cb.IsChecked.GetValueOrDefault())
      {
        newElements.Add(SelectedIndex);
      }
      else
      {
        newElements.Remove(SelectedIndex);
      }
    }

    // Method for Selecting All Registers in the Current Tab
    private void SelectingAllRegisters(bool setval)
    {
      int checkBoxCount = 0;
      aA2BRegDB selectedGroup;
      selectedGroup = regDb.RegDB[regDisplayTabInfo.currTabIndex];

      //- Removing the Previously Added Check Values
      newElements.Clear();

      //- Populating all the Registes in the current tab
      for (int counter = 0; counter < selectedGroup.aRegisters[0].Count; counter++)
      {
        aA2BRegsstruct regIterator = selectedGroup.aRegisters[0][counter];

        //- Checking of there is any exclusion in the Register Set
        if (!excList.Contains((int)regIterator.nRegAddr))
        {
          // regCheckBoxes holds one entry per non-excluded register in DB order, so checkBoxCount
          // advances only for those registers.
          if (setval)
          {
            newElements.Add((int)selectedGroup.aRegisters[0][counter].nRegAddr);
            regCheckBoxes[checkBoxCount].IsChecked = true;
          }
          else
          {
            newElements.Remove((int)selectedGroup.aRegisters[0][counter].nRegAddr);
            regCheckBoxes[checkBoxCount].IsChecked = false;
          }
          checkBoxCount++;
        }
      }
    }

    // Method for Select All
    private void SelectAllInDisplayedTabs(bool val)
    {
      foreach (var item in regionRegList.Children)
      {
        if (item is CheckBox)
        {
          (item as CheckBox).IsChecked = val;
        }
      }

      if (val)
      {
        // Selecting all tabs adds every non-excluded address gathered by UpdateAllRegAddresses
        // that is not yet in the read and write list.
        newElements.AddRange(regValues.Except(newElements).ToList());
      }
      else
      {
        newElements.Clear();
      }
    }
    #endregion
    
    #region Registering for Events
    // Method for Updationg Register View
    private void UpdateGUIWithNewRegisterVal(object sender, ChangeRegisterview e)
    {
      PopulateUpdatedRegisters(e.regAddr, (uint)e.regVal);
    }

    // Method for Setting Value in register address Map
    private void MapRegAddrToVal(object sender, ChangeRegisterview e)
    {
      UpdateAddrValMap(e.regAddr, (uint)e.regVal);
    }

    // Method for Updating Register Address to Value Map
    public void UpdateAddrValMap(string regName, uint val)
    {
      // The first character of the name is skipped to reach the numeric address, matching how the
      // text input handler reads the TextBox name.
      regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal = val;
      regViewModel.regAddress = Convert.ToInt32(regName.Substring(1));
      regViewModel.regValue = (int)regViewModel.aA2BAddrRegValMap[Convert.ToUInt32(regName.Substring(1))].nCurrRegVal;
    }
    #endregion  

    #region Register View initialization
    //- Method to Reset the Register View
    private void ResetRegView()
    {
      string check = regViewModel.TrxVariant;

      //- Selecting the exclusion list of the variant
      if (DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.VariantInfo.ExclusionTableAD242x.ContainsKey(check))
      {
        // The list is copied, so later changes here leave the shared exclusion table untouched.
        excList = new List<int>(DortaTor.A2bSdk.Extension.TrxInfo.A2bSdkInfo.VariantInfo.ExclusionTableAD242x[check]);
      }
      else
      {
        excList = new List<int>();
      }

      // The exclusion list must be set first, because the tab, register and address builders all
      // filter on it.
      RefreshRegView();
    }
    #endregion

    // Information on the displayed tab and register
    private struct CurrentTabInfo
    {
      public int currTabIndex;
      public int currRegIndex;
      public uint currRegVal;
      public int currNoOfBits;
      public List<int> currExclusionList;
    }
  } //- Ending of Register View Class
} //- Ending of Namespace Declaration

// Stand-in for the host program: its sequence editor (a tabbed text editor for peripheral programs) and
// the document tabs of its main window.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using DortaTor.SigmaStudio.ViewModel.SequenceWindow;

namespace DortaTor.SigmaStudio.ViewModel.SequenceWindow
{
    public class SequenceViewModel
    {
        public ObservableCollection<string> SequenceTabs { get; } = new ObservableCollection<string>();

        public int CurrentTab { get; set; }

        public bool SequenceWndEnabled { get; set; }

        public bool ToggleChange { get; set; }

        public bool IsModified { get; set; }

        // Each file is one tab holding the file's text.
        public void ReadSeqFromFile(string path)
        {
            SequenceTabs.Add(File.ReadAllText(path));
        }

        public void WriteSeqToFile(string path, bool overwrite, int tab)
        {
            if (overwrite || !File.Exists(path))
            {
                File.WriteAllText(path, tab < SequenceTabs.Count ? SequenceTabs[tab] : string.Empty);
            }
        }
    }
}

namespace DortaTor.SigmaStudio.Views
{
    public class SequenceView : UserControl
    {
        public SequenceView(Dictionary<string, ICommand> commands)
        {
            Commands = commands;
        }

        public Dictionary<string, ICommand> Commands { get; }

        public SequenceViewModel ViewModel { get; } = new SequenceViewModel();

        public Button btnNew { get; } = new Button();

        public Button btnOpen { get; } = new Button();

        public Button btnExport { get; } = new Button();

        public Button btnAddTab { get; } = new Button();

        public Button btnDelTab { get; } = new Button();
    }
}

namespace DortaTor.SigmaStudio.ViewModel.DiagramControl
{
    public class DocumentGroupViewModel
    {
        public static DocumentGroupViewModel Instance { get; } = new DocumentGroupViewModel();

        public ObservableCollection<DocumentTabItem> TabItems { get; } = new ObservableCollection<DocumentTabItem>();
    }

    // One open document tab: its name starts with the Uid of the plug-in whose page it shows.
    public class DocumentTabItem
    {
        public string Name { get; set; }

        public ConfigPageViewModel ConfigPageVM { get; set; }
    }

    public class ConfigPageViewModel
    {
        public object View { get; set; }
    }
}

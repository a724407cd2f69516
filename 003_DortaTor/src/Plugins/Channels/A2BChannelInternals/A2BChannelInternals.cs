namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>
    /// Container for LevelListSent definition containing boolean sentChecked and int LevelListSentNum
    /// </summary>
    public class LevelListSent
    {
        /// <summary>
        /// Only a plain field with no validation: any int, including zero or negative, is stored as
        /// given, and the number is kept even while the box is ticked.
        /// </summary>
        bool m_LevelListSentChecked;
        int m_LevelListSentNum;

        /// <summary>
        /// LevelListSent constructor initializes the container
        /// </summary>
        /// <param name="sentChecked"></param>
        /// <param name="sentNum"> int sent number is used when boolean 
        /// sentChecked is false.</param>
        public LevelListSent( bool sentChecked, int sentNum )
        {
            // Assigning through the properties rather than the fields keeps one write path, so
            // logic later added to the setters also runs at construction.
            LevelListSentChecked = sentChecked;
            LevelListSentNum = sentNum;
        }

        /// <summary>
        /// Checked or pass in position of Checked
        /// </summary>
        public bool LevelListSentChecked
        {
            get { return m_LevelListSentChecked; }
            set { m_LevelListSentChecked = value; }
        }

        /// <summary>
        /// Sent number used if not checked.
        /// </summary>
        public int LevelListSentNum
        {
            get { return m_LevelListSentNum; }
            set { m_LevelListSentNum = value; }
        }

    }

    /// <summary>
    /// Container for DomainListSent definition containing boolean sentChecked and int DomainListSentNum
    /// </summary>
    public class DomainListSent
    {
        /// <summary>
        /// Same shape as LevelListSent but a separate type, so a domain setting cannot be passed
        /// where a level setting is expected.
        /// </summary>
        bool m_DomainListSentChecked;
        int m_DomainListSentNum;

        /// <summary>
        /// DomainListSent containers hold the Domain information
        /// so that the Domain Row can also be loaded
        /// </summary>
        /// <param name="sentChecked">Initial position of checkbox</param>
        /// <param name="sentNum">The content for Domain. Used if checkbox is unchecked</param>
        public DomainListSent( bool sentChecked, int sentNum )
        {
            // Both values are required here, so no instance exists without an explicit checkbox
            // state and number.
            DomainListSentChecked = sentChecked;
            DomainListSentNum = sentNum;
        }

        /// <summary>
        /// Checked or pass in position of Checked
        /// </summary>
        public bool DomainListSentChecked
        {
            get { return m_DomainListSentChecked; }
            set { m_DomainListSentChecked = value; }
        }

        /// <summary>
        /// Domain number used if not checked.
        /// </summary>
        public int DomainListSentNum
        {
            get { return m_DomainListSentNum; }
            set { m_DomainListSentNum = value; }
        }

    }

}

/*
 * Holds an SPI command as two parts, an A2B part and a custom part, each with its own value and
 * width. The setters write one part at a time, and the getters return one part or both combined.
 * In the combined form, the A2B value is placed above the custom value. The construction zeroes
 * all four fields.
 */
namespace DortaTor.A2bSdk.Utility
{
    /** \class SPICmd
     * \brief This class is used to store the SPI command information. 
     */
    public class SPICmd
    {
        /// <summary>
        /// The A2B part's value and width; the width counts bytes, since the combined value shifts
        /// by 8 bits per unit.
        /// </summary>
        private uint m_nCmdValueA2b;
        private uint m_nCmdWidthA2b;

        private uint m_nCmdValueCust;
        private uint m_nCmdWidthCust;

        #region Constructor
        /** Constructor for the SPICmd Class. 
         */
        public SPICmd()
        {
            // Called on every construction, before the fields are zeroed.
            Chip.EnforceTableIsSorted();

            m_nCmdValueA2b = 0;
            m_nCmdWidthA2b = 0;
            m_nCmdValueCust = 0;
            m_nCmdWidthCust = 0;
        }
        #endregion

        /// <summary>
        /// Any type other than the two single-part types falls to the combined form. For example,
        /// A2B value 0x12 and custom value 0x3456 with a custom width of 2 give 0x12 &lt;&lt; 16 |
        /// 0x3456 = 0x123456. The shift is done on a uint, so C# uses only the low 5 bits of the
        /// count, and a custom width of 4 gives a shift of 0.
        /// </summary>
        public uint GetCmdValue(ADI_A2B_SPICMD_TYPE type)
        {
            switch (type)
            {
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY:
                    return m_nCmdValueA2b;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY:
                    return m_nCmdValueCust;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED:
                    return (uint)((m_nCmdValueA2b << (8 * (int)m_nCmdWidthCust)) | m_nCmdValueCust);
                default:
                    return (uint)((m_nCmdValueA2b << (8 * (int)m_nCmdWidthCust)) | m_nCmdValueCust);
            }

        }
        /// <summary>
        /// Combined width is the sum, so widths 1 and 2 give 3.
        /// </summary>
        public uint GetCmdWidth(ADI_A2B_SPICMD_TYPE type)
        {
            switch (type)
            {
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY:
                    return m_nCmdWidthA2b;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY:
                    return m_nCmdWidthCust;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_COMBINED:
                    return (uint)(m_nCmdWidthA2b + m_nCmdWidthCust);
                default:
                    return (uint)(m_nCmdWidthA2b + m_nCmdWidthCust);
            }
        }
        /// <summary>
        /// Only the two single-part types are stored; the combined type or any other type changes
        /// nothing, which also holds for SetCmdWidth.
        /// </summary>
        public void SetCmdValue(ADI_A2B_SPICMD_TYPE type, uint value)
        {
            switch (type)
            {
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY:
                    m_nCmdValueA2b = value;
                    break;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY:
                    m_nCmdValueCust = value;
                    break;
            }
        }
        public void SetCmdWidth(ADI_A2B_SPICMD_TYPE type, uint value)
        {
            switch (type)
            {
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_A2B_ONLY:
                    m_nCmdWidthA2b = value;
                    break;
                case ADI_A2B_SPICMD_TYPE.CMD_TYPE_CUSTOM_ONLY:
                    m_nCmdWidthCust = value;
                    break;
            }
        }
    }
}

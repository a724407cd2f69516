/*
 * Serializable data model for a register database. A group record holds registers as a list of
 * lists, each register holds its bit fields, and each bit field holds its enumeration elements. A
 * separate record pairs a register name with requested, current and reset values. The classes
 * carry no logic: their parameterless constructors set strings to empty and create empty
 * collections, so every string and collection field starts non-null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.RegModel
{
    [Serializable()]
    public class aA2BRegDB //A2BReg Database structure
    {
        // fields set as public for serialization purposes 
        #region RegMap_Sys1
        public string aGrpName = "";
        public string aGrpDescr = "";
        public string aGrpUID = "";
        public string nodeType = "";
        public bool isTabReq = false;
        public bool isGrpReadOnly = true;
        /// <summary>
        /// Registers are kept as a list of inner lists; the constructor creates only the empty
        /// outer list, so an inner list must be added before any register can go in.
        /// </summary>
        public List<List<aA2BRegsstruct>> aRegisters;
        public aA2BRegDB()
        {
            aGrpName = "";
            aGrpDescr = "";
            aGrpUID = "";
            nodeType = "";
            isGrpReadOnly = true;
            aRegisters = new List<List<aA2BRegsstruct>>();
        }
        #endregion RegMap_Sys1
    }

    [Serializable()]
    public class aA2BRegsstruct // A2B Register structure, mentions name and address
    {
        public string aReg;
        public string aRegUID;
        public uint nRegAddr;
        public string sRegDesc;
        public string sRegNotes;
        public string sRegDoc;
        public bool isGrpReq = false;
        public bool isReadOnly = true;
        public uint nRegVal = 0;
        /// <summary>
        /// Bit fields of this register; the constructor starts it empty, so it is never null after
        /// construction.
        /// </summary>
        public List<aA2BRegBitsstruct> aBitFields;
        public aA2BRegsstruct()
        {
            aReg = "";
            aRegUID = "";
            sRegDesc = "";
            sRegNotes = "";
            sRegDoc = "";
            isReadOnly = true;
            aBitFields = new List<aA2BRegBitsstruct>();
        }
    }

    [Serializable()]
    public class aA2BRegBitsstruct // A2B Register Bit filed structure, mentions name, number of fields, position of bitfields
    {
        public string aBitField;
        public string aBitFieldUID;
        public string sBitFieldDesc;
        public string sBitFieldNotes;
        public int nBitnum;
        public bool isPublic;
        public int nWidth;
        public int nBitVal;
        public int nIndex;
        /// <summary>
        /// The constructor allocates exactly eight bytes, all zero, so code indexing it can rely on
        /// indices 0 to 7 existing.
        /// </summary>
        public byte[] aBitFieldVals;
        public List<aEnumElemStruct> aEnumElements;
        public string sAccess;
        public bool bExists;

        public aA2BRegBitsstruct()
        {
            aBitField = "";
            aBitFieldUID = "";
            sBitFieldDesc = "";
            sBitFieldNotes = "";
            aBitFieldVals = new byte[8];
            aEnumElements = new List<aEnumElemStruct>();
            sAccess = "";
            aBitField = "";
            aBitFieldUID = "";
            nBitnum = 0;
            isPublic = false;
            nWidth = 0;
            nBitVal = 0;
            nIndex = 0;
            sBitFieldDesc = "";
            sBitFieldNotes = "";
            aEnumElements = new List<aEnumElemStruct>();
            aBitFieldVals = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                aBitFieldVals[i] = 0;
            }
            sAccess = "";
            // Every numeric and flag field starts at zero or false, including bExists, so a newly
            // built bit field reads as absent until something sets it.
            bExists = false;
        }
    }

    [Serializable()]
    public class aEnumElemStruct //A2B Register enumerator element
    {
        public string sEnumDescr;
        public int nEnumVal;
        public int nEnumMaxVal;
        public int nEnumMinVal;
        public bool isPublic;
        public string sName;
        public aEnumElemStruct()
        {
            sEnumDescr = "";
            sName = "";
            sEnumDescr = "";
            nEnumVal = 0;
            nEnumMaxVal = 0;
            nEnumMinVal = 0;
            isPublic = false;
            sName = "";
        }
    }

    [Serializable()]
    public class A2BRegNameValMap
    {
        public string sRegName;
        public uint nRegVal;
        public uint nCurrRegVal;
        public uint nResetRegVal;
        /// <summary>
        /// All three values start at 0, so in a new entry the requested, current and reset values
        /// are equal until set.
        /// </summary>
        public A2BRegNameValMap()
        {
            sRegName = "";
            nRegVal = 0;
            nCurrRegVal = 0;
            nResetRegVal = 0;
        }
    }
}

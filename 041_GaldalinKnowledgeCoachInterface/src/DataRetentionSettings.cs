/*
 * Packs retention options into a nine-character binary string and back. Reading left to right,
 * position 0 is the Nuetral answer flag, 1 holds Type, 2 is KeepAnswer and 3 is ResetAnswer.
 * Positions 4 to 8 hold MergeRowCustomization, KeepAuditProgramPopulatedWithProgramSteps,
 * KeepCustomProgramSteps, KeepModifiedProgramSteps and KeepSignOff. GetBitValue builds that string
 * and ReadFromBit takes it apart, with the CommonFunctions converters turning string and integer
 * into each other.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    using Galdalin.CommonLibrary.Tracing;

    public class DataRetentionSettings
    {
        /// <summary>
        /// Everything off, with Type 0 and RFRetainData Nuetral.
        /// </summary>
        public DataRetentionSettings()
        {
            this.Type = 0;
            this.MergeRowCustomization = false;
            this.KeepCustomProgramSteps = false;
            this.KeepModifiedProgramSteps = false;
            this.KeepAuditProgramPopulatedWithProgramSteps = false;
            this.KeepSignOff = false;
            this.RFRetainData =Galdalin.KnowledgeCoach.Interface.RFRetainData. Nuetral;
        }
        public int Type
        {
            get;
            set;
        }
        public RFRetainData RFRetainData
        {
            get;
            set;
        }
        public bool MergeRowCustomization
        {
            get;
            set;
        }
        public bool KeepCustomProgramSteps
        {
            get;
            set;
        }
        public bool KeepModifiedProgramSteps
        {
            get;
            set;
        }
        public bool KeepAuditProgramPopulatedWithProgramSteps
        {
            get;
            set;
        }
        public bool KeepSignOff
        {
            get;
            set;
        }

        /// <summary>
        /// Unset flags are overwritten with false, but RFRetainData changes only for a set answer
        /// bit, so with positions 0, 2 and 3 all zero it keeps its earlier value.
        /// </summary>
        public void ReadFromBit(int bitValue)
        {
            

            try{
                bool bVal=false;
                string strBinary= CommonFunctions.ConvertToBinary(bitValue);
                // Shorter strings are left-padded to nine characters: a binary string "101"
                // becomes "000000101", which sets KeepSignOff and KeepCustomProgramSteps and
                // clears the other flags.
                if(strBinary.Length!=9)
                {
                    int remainingValues= 9- strBinary.Length;
                    for(int index=0;index<remainingValues;index++)
                    {
                        strBinary = "0" + strBinary;
                    }
                }
                // The loop runs from position 8 down to 0, so when several answer bits are set the
                // later ones win: Nuetral at 0 beats KeepAnswer at 2, which beats ResetAnswer at
                // 3.
                for(int index=strBinary.Length-1;index>=0;index--)
                {
                    bVal=strBinary[index].ToString().Trim()=="1";
                    if(index==8)
                    {
                        this.KeepSignOff=bVal;
                    }
                    else if(index==7)
                    {
                        this.KeepModifiedProgramSteps = bVal;
                    }
                    else if(index==6)
                    {
                        this.KeepCustomProgramSteps = bVal;
                    }
                    else if(index==5)
                    {
                        this.KeepAuditProgramPopulatedWithProgramSteps = bVal;
                    }
                    else if(index==4)
                    {
                        this.MergeRowCustomization = bVal;
                    }
                    else if(index==3)
                    {
                        this.RFRetainData = bVal?Galdalin.KnowledgeCoach.Interface.RFRetainData.ResetAnswer:this.RFRetainData;
                    }
                    else if(index==2)
                    {
                        this.RFRetainData = bVal?Galdalin.KnowledgeCoach.Interface.RFRetainData.KeepAnswer:this.RFRetainData;
                    }
                    else if(index==1)
                    {
                        // Type is parsed from this single character, so it reads back only as a
                        // one-digit value.
                        this.Type = CommonFunctions.GetIntSafely(strBinary[index].ToString(), this.Type);
                    }
                    else  if(index==0)
                    {
                        this.RFRetainData = bVal ?Galdalin.KnowledgeCoach.Interface.RFRetainData. Nuetral :this.RFRetainData;
                    }
                }
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return;
        }

        public int GetBitValue()
        {
            try
            {
                // Position 0 is written as "1" when RFRetainData's numeric value is 0, and Type's
                // digits fill position 1. The other positions are "1" or "0" per flag, and a
                // failure here returns 0.
                return CommonFunctions.ConvertToDecimal((((int)this.RFRetainData == 0 ? "1" : "0")
                                                                    + this.Type.ToString())
                                                                    + (this.RFRetainData == Galdalin.KnowledgeCoach.Interface.RFRetainData.KeepAnswer ? "1" : "0")
                                                                    + (this.RFRetainData == Galdalin.KnowledgeCoach.Interface.RFRetainData.ResetAnswer ? "1" : "0")
                                                                    + (this.MergeRowCustomization ? "1" : "0")
                                                                    + (this.KeepAuditProgramPopulatedWithProgramSteps ? "1" : "0")
                                                                    + (this.KeepCustomProgramSteps ? "1" : "0")
                                                                    + (this.KeepModifiedProgramSteps ? "1" : "0")
                                                                    + (this.KeepSignOff ? "1" : "0"));
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return 0;
        }
        public DataRetentionSettings Clone()
        {
            try
            {
                return new DataRetentionSettings()
                {
                    Type=this.Type,
                    RFRetainData=this.RFRetainData,
                    MergeRowCustomization=this.MergeRowCustomization,
                    KeepCustomProgramSteps=this.KeepCustomProgramSteps,
                    KeepModifiedProgramSteps=this.KeepModifiedProgramSteps,
                    KeepAuditProgramPopulatedWithProgramSteps=this.KeepAuditProgramPopulatedWithProgramSteps,
                    KeepSignOff=this.KeepSignOff
                };
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// The two defaults differ only in Type, 1 here and 0 below. Both strings end in 1011111;
        /// position 1 is 1 here and 0 in the normal default, and position 0 depends on whether
        /// KeepAnswer's numeric value is 0.
        /// </summary>
        public static int GetUpdateWorkpaperDefaultRFSettings()
        {
            try
            {
                return new DataRetentionSettings()
                {
                    RFRetainData = Galdalin.KnowledgeCoach.Interface.RFRetainData.KeepAnswer,
                    KeepAuditProgramPopulatedWithProgramSteps = true,
                    KeepCustomProgramSteps = true,
                    KeepModifiedProgramSteps = true,
                    KeepSignOff = true,
                    MergeRowCustomization = true,
                    Type = 1
                }.GetBitValue();
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return 0;
        }

        public static int GetNormalWorkpaperDefaultRFSettings()
        {
            try
            {
                return new DataRetentionSettings()
                {
                    RFRetainData =Galdalin.KnowledgeCoach.Interface.RFRetainData. KeepAnswer,
                    KeepAuditProgramPopulatedWithProgramSteps =true,
                    KeepCustomProgramSteps =true,
                    KeepModifiedProgramSteps =true,
                    KeepSignOff =true,
                    MergeRowCustomization =true,
                    Type =0
                }.GetBitValue();
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return 0;
        }
    }
}

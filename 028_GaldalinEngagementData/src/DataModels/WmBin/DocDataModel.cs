/*
 * Holds one document record as a flat set of settable properties covering identifiers, status,
 * check-out and lifecycle fields, and renders every value as one labelled line through ToString.
 * The class has no validation or behaviour of its own, so any agreement between related fields,
 * such as deleted and dtdeleted, rests on whoever fills it. The PostSharp Log aspect on the class
 * weaves logging into its members at build time.
 */
namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    using System;
    using Galdalin.Engagement.Infrastructure;
    using PostSharp.Patterns.Diagnostics;

    [Log]
    public class DocDataModel
    {
        /// <summary>
        /// ToString labels this value bid, and labels DocumentId, TableId, TableGuid and IndexKey
        /// as did, tab, ee_tbguid and indx, so log searches must use those labels rather than the
        /// property names.
        /// </summary>
        public Guid ItemId { get; set; }              
        public Guid LfrGuid { get; set; }            
        public Guid DocumentId { get; set; }              
        public Guid TableId { get; set; }              
        public Guid TableGuid { get; set; }           
        public String IndexKey { get; set; }             
        public String name { get; set; }             
        public String title { get; set; }             
        /// <summary>
        /// Nullable, unlike most identifiers here, so an unset value appears as an empty string in
        /// ToString output rather than as a Guid.
        /// </summary>
        public Guid? se_paid { get; set; }           
        public Int16 se_seq { get; set; }            
        public String se_ruletype { get; set; }       
        public Int16 se_status { get; set; }          
        public String ee_fileext { get; set; }        
        public Int16 doctype { get; set; }            
        public String pwd { get; set; }              
        public Boolean locked { get; set; }            
        public Int16 rollforward { get; set; }        
        public String ee_rffilepath { get; set; }      
        /// <summary>
        /// The date fields declared nullable print as empty text when null, because string.Format
        /// writes nothing for a null argument.
        /// </summary>
        public DateTime? dtcreated { get; set; }         
        public Guid createdby { get; set; }             
        public Boolean deleted { get; set; }             
        public DateTime? dtdeleted { get; set; }          
        public Guid deletedby { get; set; }             
        public DateTime? dtmodified { get; set; }         
        public Guid modifiedby { get; set; }             
        public Guid checkoutby { get; set; }            
        public Guid checkoutlocation { get; set; }      
        public Guid assignto { get; set; }              
        public Guid signature { get; set; }             
        public Double version { get; set; }                 
        public Int32 dbflag { get; set; }                
        public Guid se_grouplinkid { get; set; }        
        /// <summary>
        /// wm has hard coded as 1234
        /// </summary>
        [Obsolete("wm has hard coded as 1234")]
        public String TB_ID { get; set; }
        public Guid? assigntolocation { get; set; }      
        public Boolean? freeze { get; set; }              
        public DateTime? assigntodate { get; set; }       
        /// <summary>
        /// Non-nullable, so a record that never sets it carries DateTime.MinValue instead of null,
        /// unlike the other date fields.
        /// </summary>
        public DateTime LastSyncFileModifiedDate { get; set; }
        public Boolean KT_OpenedAfterRF { get; set; } 
        public Guid LiveEditor { get; set; }
        /// <summary>
        /// Uses one composite format whose placeholders 0 to 38 bind to the arguments by position,
        /// so a new property needs a label with the next index and its argument appended at the
        /// matching place; a placeholder index with no argument throws FormatException when
        /// ToString runs.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "bid: {0}, LfrGuid: {1}, did: {2}, tab: {3}, ee_tbguid: {4}, indx: {5}, " +
                "name: {6}, title: {7}, se_paid: {8}, se_seq: {9}, se_ruletype: {10}, " +
                "se_status: {11}, ee_fileext: {12}, doctype: {13}, pwd: {14}, locked: {15}, " +
                "rollforward: {16}, ee_rffilepath: {17}, dtcreated: {18}, createdby: {19}, deleted: {20}, " +
                "dtdeleted: {21}, deletedby: {22}, dtmodified: {23}, modifiedby: {24}, checkoutby: {25}, " +
                "checkoutlocation: {26}, assignto: {27}, signature: {28}, version: {29}, dbflag: {30}, " +
                "se_grouplinkid: {31}, TB_ID: {32}, assigntolocation: {33}, freeze: {34}, assigntodate: {35}, " +
                "LastSyncFileModifiedDate: {36}, KT_OpenedAfterRF: {37}, LiveEditor: {38}",
                this.ItemId, this.LfrGuid, this.DocumentId, this.TableId, this.TableGuid, 
                this.IndexKey, this.name, this.title, this.se_paid, this.se_seq, this.se_ruletype, 
                this.se_status, this.ee_fileext, this.doctype, this.pwd, this.locked, 
                this.rollforward, this.ee_rffilepath, this.dtcreated, this.createdby, this.deleted, 
                this.dtdeleted, this.deletedby, this.dtmodified, this.modifiedby, this.checkoutby, 
                this.checkoutlocation, this.assignto, this.signature, this.version, this.dbflag, 
                this.se_grouplinkid, this.TB_ID, this.assigntolocation, this.freeze, this.assigntodate, 
                this.LastSyncFileModifiedDate, KT_OpenedAfterRF, this.LiveEditor);
        }
    }
}

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Toolbar operations for the trial balance, with codes running one after another from 0x0001
    /// to 0x0015. These numbers may be stored or passed on elsewhere, so existing values should not
    /// be renumbered, and a new member should take the next free code after 0x0015 so no two
    /// operations share one.
    /// </summary>
    public enum TBOperation
    {
        /// <summary>
        /// 表示基本功能选择函数
        /// </summary>
        con_Name = 0x0001,
        /// <summary>
        /// 表示日期类函数
        /// </summary>
        con_Date = 0x0002,
        /// <summary>
        /// 表示刷新
        /// </summary>
        con_Refresh = 0x0003,
        /// <summary>
        /// 表示复制链接
        /// </summary>
        con_CopyTBLink = 0x0004,
        /// <summary>
        /// 表示粘贴链接
        /// </summary>
        con_PasteTBLink = 0x0005,
        /// <summary>
        /// 表示科目链接函数
        /// </summary>
        con_TBLinkFunction = 0x0006,
        /// <summary>
        /// 表示链接接单元格数据
        /// </summary>
        con_DrillDownTBLink = 0x0007,
        /// <summary>
        /// 表示生成报表
        /// </summary>
        con_CreateLS = 0x0008,
        /// <summary>
        /// 表示汇总凭证
        /// </summary>
        con_JESummary = 0x0009,
        /// <summary>
        /// 表示科目分组
        /// </summary>
        con_AccGrouping = 0x000a,
        /// <summary>
        /// 表示字段设置
        /// </summary>
        con_TBColumnSetup = 0x000b,
        /// <summary>
        /// 表示试算表或序时账数据导入
        /// </summary>
        con_TBImport = 0x000c,
        /// <summary>
        /// 变量定义
        /// </summary>
        con_EditConstant = 0x000d,
        /// <summary>
        /// 未审分录
        /// </summary>
        con_WUJournal = 0x000e,
        /// <summary>
        /// 合并
        /// </summary>
        con_Consoli = 0x000f,
        /// <summary>
        /// 插入调整
        /// </summary>
        con_InsertTM = 0x0010,
        /// <summary>
        /// 插入附件
        /// </summary>
        con_InsertWPRef = 0x0011,
        /// <summary>
        /// 打开已插入的附件
        /// </summary>
        con_OpenWPRef = 0x0012,
        /// <summary>
        /// 插入批注
        /// </summary>
        con_NewComment = 0x0013,
        /// <summary>
        /// 显示所有批注
        /// </summary>
        con_ShowAllComment = 0x0014,
        /// <summary>
        /// 删除所有批注
        /// </summary>
        con_DeleteCommnet = 0x0015,

        // The names by which the TorreZa Word document (118) checks its insert targets for the operations above
        // (listed last, so nothing is renumbered): its stand-alone client name and dates pass 1 and 2 (the name/date
        // sign-off message), tick marks, TB links and workpaper references.
        SignOff = con_Name,
        SignOffDivider = con_Date,
        InsertTBLink = con_PasteTBLink,
        InsertTickmark = con_InsertTM,
        InsertRWRef = con_InsertWPRef,

    }
}

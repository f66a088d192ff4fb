/*
 * Message for the tip pane that adds a tip list, a selected tip category and an expression to the
 * BaseInfoToPane fields. The full constructor seeds the list through ResetTipList with one tip per
 * category.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents the InfoToTip Interface.
    /// </summary>
     [Serializable]
     public class InfoToTipPane : BaseInfoToPane,IInfoToTipPane
    {
        #region Constructors
        /// <summary>
        /// This constructor creates no TipList, so TipList stays null until it is set. Calling
        /// ResetTipList before then fails inside its try and is only traced.
        /// </summary>
        public InfoToTipPane()
            : base(string.Empty, string.Empty, string.Empty, string.Empty,BinderType.None,TitleType.None)
        {
        }

        public InfoToTipPane(string binderID, string titleID, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType)
            : base(binderID, titleID, wpInstanceID, wpPath, binderType, titleType)
        {
        this.TipList = new TipCollection();
        this.TipCategrory = TipCategory.PracticePoints;
        TipExpression = string.Empty;
        ResetTipList();
        }
        #endregion

        #region Public Properties
        public TipCollection TipList { get; set; }

        public TipCategory TipCategrory { get; set; }

        public string TipExpression { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Clears the list and adds exactly three tips with Source "NO", one each for
        /// PracticePoints, ViewAnswerEffects and ViewUpdates, in that order.
        /// </summary>
        public void ResetTipList()
        {
            using (new FunctionTimer())
            {
                try
                {
                    TipList.Clear();
                    var tip = new Tip {Source = "NO", TipCategory = TipCategory.PracticePoints};
                    TipList.Add(tip);
                    tip = new Tip { Source = "NO", TipCategory = TipCategory.ViewAnswerEffects };
                    TipList.Add(tip);
                    tip = new Tip { Source = "NO", TipCategory = TipCategory.ViewUpdates };
                    TipList.Add(tip);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        #endregion

    }
}

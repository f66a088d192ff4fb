/*
 * Holds a period's type id, number and name as a mutable record whose properties pass straight to
 * private fields. The empty constructor leaves both numbers at zero and Name at null.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
	public  class InterimPeriodDataModel
	{
		#region Member Variables
        private  Int16 _periodTypeIntId;
        private  Int16 _periodIntNo;
        private  String _name;
	
		#endregion

		#region Constructors
        public  InterimPeriodDataModel()
		{
			
		}

		#endregion

		#region Properties

        public Int16 PeriodTypeIntId { get => _periodTypeIntId; set => _periodTypeIntId = value; }
        public Int16 PeriodIntNo { get => _periodIntNo; set => _periodIntNo = value; }
        public String Name { get => _name; set => _name = value; }

		#endregion

	}
}

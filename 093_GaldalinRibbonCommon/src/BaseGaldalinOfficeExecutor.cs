using Galdalin.CommonLibrary.Tracing;
using System;

namespace Galdalin.Ribbon.Common
{
	/// <summary>
	/// Abstract so each host supplies its own macro runner and missing-argument value; the base
	/// only decides which macro and which arguments.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public abstract class BaseGaldalinOfficeExecutor
	{
		/// <summary>
		/// Return value to use when no function param value is provided.
		/// </summary>
		public abstract object GetMissingValue();

		public BaseGaldalinOfficeExecutor()
		{
		}

		/// <summary>
		/// Run a Mod_Menu method
		/// </summary>
		/// <param name="MacroName"></param>
		/// <returns></returns>
		public abstract object RunMacro(string MacroName);


		/// <summary>
		/// Run a Mod_Menu method with parameters
		/// </summary>
		/// <param name="MacroName"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public abstract object RunMacro(string MacroName, params object[] parameters);

		/// <summary>
		/// Fills every slot of targetParameters, padding slots past the end of sourceParameters
		/// with GetMissingValue, so the length of targetParameters sets the argument count;
		/// exceptions are traced, not thrown.
		/// </summary>
		public virtual void CopyVBAParameter(object[] targetParameters, params object[] sourceParameters)
		{
			try
			{
				for (int i = 0; i < targetParameters.Length; i++)
				{
					targetParameters[i] = sourceParameters.Length > i ? sourceParameters[i] : GetMissingValue();
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		public virtual void PriorYear(GaldalinExecutorParameter parameterData)
		{
			// The last parameter item is appended to the macro name, so an item "3" calls Get_PY3;
			// an empty parameter list throws here and is not caught.
			RunMacro("Get_PY" + parameterData[parameterData.Count - 1].ToString());
		}

		public virtual void PriorYearEnd(GaldalinExecutorParameter parameterData)
		{
			RunMacro("Get_PYE" + parameterData[parameterData.Count - 1].ToString());
		}

		public virtual void PriorPeriodBegin(GaldalinExecutorParameter parameterData)
		{
			RunMacro("Get_PPB" + parameterData[parameterData.Count - 1].ToString());
		}

		public virtual void PriorPeriodEnd(GaldalinExecutorParameter parameterData)
		{
			RunMacro("Get_PPE" + parameterData[parameterData.Count - 1].ToString());
		}


		/// <summary>
		/// Run a Mod_Menu method
		/// </summary>
		/// <param name="parameterData"></param>
		public virtual void InsertTickMark(GaldalinExecutorParameter parameterData)
		{
			try
			{
				long tickMarkOffset = 1;

				// Only a TickData ribbon carries a tick mark; anything else runs the same macro
				// with offset 0 and a placeholder label.
				if (parameterData.Ribbon is TickData)
				{
					// The Tag must parse as a whole number, or the FormatException is traced and
					// no macro runs.
					tickMarkOffset = Int64.Parse(((TickData)parameterData.Ribbon).Tag.ToString());
					RunMacro(parameterData.MacroName, tickMarkOffset, ((TickData)parameterData.Ribbon).Label);
				}
				else
				{
					RunMacro(parameterData.MacroName, 0, "No Tickmark Selected");
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		/// <summary>
		/// Run a Mod_Menu method
		/// </summary>
		/// <param name="parameterData"></param>
		public virtual void ExecuteMacro(GaldalinExecutorParameter parameterData)
		{
			// The timer takes an empty name when parameterData is null, but the call inside then
			// throws and is only traced.
			using (var t = new FunctionTimer(5u, parameterData != null ? parameterData.MacroName : string.Empty))
			{
				try
				{
					RunMacro(parameterData.MacroName);
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

		/// <summary>
		/// Run a Mod_Menu method
		/// </summary>
		/// <param name="parameterData"></param>
		public virtual void ShowTickMarkWindow(GaldalinExecutorParameter parameterData)
		{
			try
			{
				RunMacro(parameterData.MacroName);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}
	}
}

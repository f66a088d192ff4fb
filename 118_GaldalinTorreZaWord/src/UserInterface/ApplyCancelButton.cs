using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.UserInterface
{
public partial class ApplyCancelButton : UserControl
{

/// <summary>
/// Both buttons start disabled until EnableDisable or EnableCancel is called.
/// </summary>
public ApplyCancelButton()
{
using (new FunctionTimer())
{
	try
	{
		InitializeComponent();
	}
	catch (Exception ex)
	{
		GaldalinTrace.WriteException(ex);
	}
}
} // end of public ApplyCancelButton()

/// <summary>
/// Forwards to the inner Apply button's Click, so handlers get that button as sender, not this
/// control.
/// </summary>
public event EventHandler ApplyClick
{
	add
	{
		Apply.Click += value;
	}
	remove
	{
		Apply.Click -= value;
	}
}

public event EventHandler CancelClick
{
	add
	{
		Cancel.Click += value;
	}
	remove
	{
		Cancel.Click -= value;
	}
}

public void EnableDisable(bool flag)
{
using (new FunctionTimer())
{
	Apply.Enabled = flag;
	Cancel.Enabled = flag;
}
} // end of public void EnableDisable(bool flag)

/// <summary>
/// Changes only Cancel; Apply keeps its state.
/// </summary>
public void EnableCancel(bool flag)
{
using (new FunctionTimer())
{
	Cancel.Enabled = flag;
}
} // end of public void EnableCancel(bool flag)

} // end of public partial class ApplyCancelButton : UserControl
} // end of namespace Galdalin.TorreZa.Word.UserInterface

/*
 * Maps view definition and view library screens to numeric help ids stored as strings; the values
 * do not follow member order, so copy each exactly.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class ViewsHelpConstants {public
const string VIEW_DEFINITION_GENERAL="10501";public const string VIEW_DEFINITION_SELECTIONCRITERIA="10502";
public const string VIEW_DEFINITION_COLUMNSORTGROUPBY="10500";public const string VIEW_ADDVIEWSFROMLIBRARY="10505";
public const string VIEW_CHANGEOWNER="10506";public const string VIEW_IMPORTVIEW="10507";public const string VIEW_SAVEAS="10508";
public const string VIEW_SETUPCRITERIA_HOW="10504";}}

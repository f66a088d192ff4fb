// RightPanel and TBPropertiesFrm import this namespace, which no part of the tree declares; they call nothing from it.
namespace CmnDB.Database { }

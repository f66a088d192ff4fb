// PortfolioDataManager and PDFBinderPkgWizard name GaldalinDictionary beside Galdalin.CommonLibrary's GaldalinResManager;
// the dictionary stands in 005's CommonLib (which repeats GaldalinResManager, so its namespace is not imported whole).
global using GaldalinDictionary = CommonLib.GaldalinDictionary;

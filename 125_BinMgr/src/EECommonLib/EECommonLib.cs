namespace EECommonLib {
}

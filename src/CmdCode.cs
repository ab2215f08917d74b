namespace D03
{
    /// <summary>
    /// 校准板指令码
    /// </summary>
    enum CMDCODE_TYPE
    {
        /// <summary>
        /// A valid reply carries this code with 0x80 set, that is 0x92.
        /// </summary>
        READ_ZONE = 0x12,       //读模块数据
    }

    /// <summary>
    /// 读数据的区域
    /// </summary>
    enum BGC_ZONE_TYPR
    {
        PUBLIC_ZONE = 0x52,     //EEPROM区
    }
}

namespace HSDAQNet
{
    /// <summary>
    /// Configuration types for the per-channel AI settings, used with Config.HS_SetConfig and
    /// HS_GetConfig. They follow the codes of ConfigCode without clashing with them.
    /// </summary>
    public enum CMDType
    {
        HSCfg_SampleChanMsk = 7,
        HSCfg_SampleChanType = 8,
    };

    /// <summary>
    /// The same two configuration types under the names some samples use.
    /// </summary>
    public enum Conf_GetSet
    {
        AI_Enable = CMDType.HSCfg_SampleChanMsk,
        Input_Mode = CMDType.HSCfg_SampleChanType,
    };

    /// <summary>
    /// Data form passed as the logger's interval argument.
    /// </summary>
    public enum data_Form
    {
        Volt = 1,
    };

    /// <summary>
    /// Buffer error bits of the AI scan status (HS_GetAIBufferStatus, HS_GetTotalSamplingStatus).
    /// </summary>
    public enum Cmd_Status
    {
        AI_BufferOverrun = 0x02,
        AI_BufferUnderrun = 0x04,
        AI_RingHalfBufferFlag = 0x08,
    };
}

namespace HSDAQMode
{
    public static class Enums
    {
        /// <summary>
        /// AI scan status bits: the scan stopped on its own, and the target was reached.
        /// </summary>
        public enum iStatus
        {
            isStop = 0x10,
            ScanEnd = 0x80,
        };
    }
}

namespace tran_base
{
    public enum ST_FAMILY
    {
        None, RWT, ORT, SGT, SGR, SIT, SBT
    }

    public enum ST_CONN_METHOD
    {
        NONE, USB, RS232, NET
    }

    public enum ETH_FUNC_CMDS
    {
        UNLOCK, LOCK, SETINFO, GETINFO, SETIP, GETIP
    }

    public enum ETH_FUNC_RET
    {
        /// <summary>
        /// FAIL is 0 and OK is 1; IP_OK and INFO_OK are fixed at 2 and 4.
        /// </summary>
        FAIL, OK, IP_OK = 2, INFO_OK = 4
    }
}

namespace tran_base
{
	public unsafe class FindDevices_arg
	{
		public sbyte* filtstring;
		//strings cannot be passed to unmanaged c++ directly,
		//so this buffer will be used instead.

		public uint filt;

		public FindDevices_arg(uint filtin, string filt_strin)
		{
			filt = filtin;
			// An empty filter leaves filtstring null. Otherwise the buffer holds Length+1 bytes,
			// leaving room for the terminator.
			if (filt_strin != "")
			{
				void* bufstr = Module1.np((uint)(filt_strin.Length + 1));
				filtstring = (sbyte*)bufstr;
				ST_TRANSDUCER.TRAN_STRING_TO_CHARA((sbyte*)bufstr, (byte)(filt_strin.Length + 1), filt_strin);
			}
			else
			{
				filtstring = (sbyte*)0;  //NULL
			} //End if
		} //End FindDevices_arg
	}
}

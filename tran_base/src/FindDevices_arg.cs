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
				filtstring = (sbyte*)Module1.np((uint)(filt_strin.Length + 1));
				ST_TRANSDUCER.TRAN_STRING_TO_CHARA(filtstring, (byte)(filt_strin.Length + 1), filt_strin);
			}
			else
			{
				filtstring = null;
			} //End if
		} //End FindDevices_arg
	}
}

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
				// Copied here, not through TRAN_STRING_TO_CHARA, whose byte length wraps at 255.
				for (int i = 0; i < filt_strin.Length; i++)
					filtstring[i] = (sbyte)filt_strin[i];
				filtstring[filt_strin.Length] = 0;
			}
			else
			{
				filtstring = (sbyte*)0;  //NULL
			} //End if
		} //End FindDevices_arg
	}
}

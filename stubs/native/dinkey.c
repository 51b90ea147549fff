/*
 * Stand-in for the Dinkey Pro dongle runtime (dpwin32.dll, and dpwin64.dll in the x64 folder)
 * that Calsaria.Support.Licence.DinkeyDonglePro loads. No dongle is ever attached here: every
 * call answers the Dinkey error "no dongles detected".
 */
#define NO_DONGLES_DETECTED 401

/* The DRIS and data buffer are left as they are; the return code says there is no dongle. */
int DDProtCheck(void *dris, unsigned char *data)
{
	return NO_DONGLES_DETECTED;
}

/* No dongle, so no network users either. */
int DDGetNetUserList(const char *licence_name, int *num_net_users, unsigned char *nu_info_bytes,
		     int num_info_structs, int *extended_error)
{
	*num_net_users = 0;
	*extended_error = 0;
	return NO_DONGLES_DETECTED;
}

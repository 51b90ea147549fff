/*
 * Stand-in for the CopyMinder licence runtime (cm.dll, and cm64.dll staged for 64-bit
 * processes) that Calsaria.Support.Licence.CopyMinder loads. It exports every CM_* function
 * CopyMinder.cs binds, with the signatures its delegates declare, and always refuses: no
 * product key has been entered, so there is no licence, and nothing is handed back that an
 * algorithm check could match.
 */
#include <stddef.h>

#define PRODUCT_KEY_NOT_ENTERED 546

int CM_CheckProtection(int options)
{
	return PRODUCT_KEY_NOT_ENTERED;
}

int CM_CheckProtectionWithAlgorithm(int options, int num_alg_vars, int *alg_vars, int *alg_result)
{
	return PRODUCT_KEY_NOT_ENTERED;
}

int CM_EndNetworkUser(void)
{
	return PRODUCT_KEY_NOT_ENTERED;
}

int CM_EndNetworkUserID(int net_user_id)
{
	return PRODUCT_KEY_NOT_ENTERED;
}

/* Text outputs are left empty. */
static int no_text(char *text)
{
	if (text != NULL)
		text[0] = '\0';
	return PRODUCT_KEY_NOT_ENTERED;
}

int CM_GetDid(char *did)
{
	return no_text(did);
}

int CM_GetProductCode(char *prodcode)
{
	return no_text(prodcode);
}

int CM_GetProductKeyA(char *prodkey)
{
	return no_text(prodkey);
}

int CM_GetExtendedError(char *extended_error)
{
	return no_text(extended_error);
}

/* Number outputs are set to zero. */
static int no_number(int *number)
{
	*number = 0;
	return PRODUCT_KEY_NOT_ENTERED;
}

int CM_GetExpiryDate(int *expiry_date)
{
	return no_number(expiry_date);
}

int CM_GetFeatures(int *features)
{
	return no_number(features);
}

int CM_GetLastSuccess(int *last_success)
{
	return no_number(last_success);
}

int CM_GetLocalExecsLeft(int *local_execs_left)
{
	return no_number(local_execs_left);
}

int CM_GetMaxNetUsers(int *max_net_users)
{
	return no_number(max_net_users);
}

int CM_GetNetworkUserID(int *net_user_id)
{
	return no_number(net_user_id);
}

int CM_GetNextWebAccess(int *next_web_access)
{
	return no_number(next_web_access);
}

int CM_GetWebExecsLeft(int *web_execs_left)
{
	return no_number(web_execs_left);
}

int CM_IsItTrial(int *is_trial)
{
	return no_number(is_trial);
}

/* There is no secure data area without a licence. */
int CM_SDA_Read(unsigned char *buffer, int offset, int num_bytes_to_read, int *num_bytes_read, int flags)
{
	return no_number(num_bytes_read);
}

int CM_SDA_Write(unsigned char *buffer, int offset, int num_bytes_to_write, int *num_bytes_written, int flags)
{
	return no_number(num_bytes_written);
}

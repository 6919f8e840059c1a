/*
 * Stand-in for the native snmpscan helper (snmpscan.dll) that Form1 calls. Built as
 * libsnmpscan.so beside the program, where Mono finds it. It reads sysDescr.0 from the host with
 * an SNMP GET through Debian's net-snmp library.
 */
#define _GNU_SOURCE
#include <string.h>
#include <net-snmp/net-snmp-config.h>
#include <net-snmp/net-snmp-includes.h>

/*
 * True when the host's sysDescr.0 holds strName; false when it does not, or when nothing answers
 * within a second.
 */
static int SysDescrHas(const char *IP, const char *strCommunity, const char *strName)
{
	static int bInit = 0;
	oid sysDescr[] = { 1, 3, 6, 1, 2, 1, 1, 1, 0 };
	netsnmp_session session;
	netsnmp_pdu *response = NULL;
	void *ss;
	int bFound = 0;

	if(!bInit)
	{
		init_snmp("snmpscan");
		bInit = 1;
	}
	snmp_sess_init(&session);
	session.peername = (char *)IP;
	session.version = SNMP_VERSION_2c;
	session.community = (u_char *)strCommunity;
	session.community_len = strlen(strCommunity);
	session.timeout = 1000000;
	session.retries = 0;
	ss = snmp_sess_open(&session);
	if(ss == NULL)
		return 0;

	netsnmp_pdu *pdu = snmp_pdu_create(SNMP_MSG_GET);
	snmp_add_null_var(pdu, sysDescr, OID_LENGTH(sysDescr));
	if(snmp_sess_synch_response(ss, pdu, &response) == STAT_SUCCESS
		&& response->errstat == SNMP_ERR_NOERROR && response->variables->type == ASN_OCTET_STR)
	{
		bFound = memmem(response->variables->val.string, response->variables->val_len, strName, strlen(strName)) != NULL;
	}
	if(response != NULL)
		snmp_free_pdu(response);
	snmp_sess_close(ss);
	return bFound;
}

int IsLinuxSys(const char *IP, const char *strCommunity)
{
	return SysDescrHas(IP, strCommunity, "Linux");
}

int IsWindowsSys(const char *IP, const char *strCommunity)
{
	return SysDescrHas(IP, strCommunity, "Windows");
}

/*
 * Web page address constants. The first two hold the same address, and only the third uses http.
 */
using UnityEngine;

public class UrlConst
{
    public const string YONG_HU_XIE_YI_URL = "https://farmstudio.example/privacy_policy/tinyfarm_privacy_user_reg.html";
    public const string FU_WU_XIE_YI_URL = "https://farmstudio.example/privacy_policy/tinyfarm_privacy_user_reg.html";
    public const string YIN_SI_ZHENG_CE_URL = "http://www.farmstudio.example/privacy_policy/tinyfarm_privacy.html";
    public const string Zhu_Xiao_Xie_Yi_URL = "https://farmstudio.example/privacy_policy/tinyfarm_privacy_user_delete.html";
}

/*
 * Declares callback types for social-body selection, extra-info display inside a screen Rect,
 * scene and area load completion, and a parameterless call.
 */
using UnityEngine;

public delegate void OnSelectSocialBodyCallBack(SocialBody role, SocialType type, string social_tag_name);

public delegate void SceneAreaLoadDoneCallFunc();

public delegate void SceneLoadDoneCallFunc();

public delegate void ShowExtraInfoDelegate(SocialBody role, SocialFilter filter, Rect rect);

public delegate void VoidDelegate();

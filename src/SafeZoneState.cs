/*
 * Marks a GameObject as a safe zone. It holds the shape and size set by FieldManager, its table
 * data and its agent lists. On start it tags the object SafeArea and makes its required Rigidbody
 * kinematic and gravity-free.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SafeZoneState : KodeState
{
    // 安全区域的形状
    public EZoneShape Shape { get; protected set; }
    // 区域长度
    public float ZoneLength { get; protected set; }
    // 区域宽度
    public float ZoneWidth { get; protected set; }

    // 区域黑名单，被记入的Agent对象视为禁止对象
    public List<Agent> BlackList = new List<Agent>();
    // 区域白名单，只允许Agent对象在区域内活动
    public List<Agent> WhiteList = new List<Agent>();

    public FieldArea safezone_info; // 场景安全区数据

    private Rigidbody m_Rigidbody;

    private void Awake()
    {
        // RequireComponent guarantees a Rigidbody is present when this runs.
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
        gameObject.tag = "SafeArea";
        gameObject.layer = 10; // SafeArea Layer
        // Kinematic with no gravity, so the zone stays where FieldManager placed it.
        m_Rigidbody.isKinematic = true;
        m_Rigidbody.useGravity = false;
    }

    public void SetShapeSize(EZoneShape type, Vector2 size)
    {
        Shape = type;
        // The x component is stored as length and the y component as width.
        ZoneLength = size.x;
        ZoneWidth = size.y;
    }
}

/*
 * Declares enums for emission direction shape, stretch axis and color gradient mode, with no logic
 * of their own.
 */
using UnityEngine;

namespace Xft
{
    public enum DIRECTION_TYPE
    {
        Planar,//发射朝向，圆锥形状围绕法线旋转
        Cone,
        Sphere,
        Cylindrical,//发射朝向，外侧空心
    }
    public enum STRETCH_TYPE
    {
        Vertical,//纵向
        Horizontal,
    }
    public enum COLOR_GRADUAL_TYPE
    {
        CLAMP,
        LOOP,
        REVERSE,
        CURVE,
    }
}

/*
 * Declares the option sets for particle emission: emitter shape, origin anchor, mesh sampling,
 * sprite facing, magnitude, rotation, curved motion, emit pacing, UV animation and color change.
 */
using UnityEngine;

namespace Xft
{
    using System;


    //emit方式
    public enum EMITTYPE
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so an unassigned field of this
        /// type is POINT, and reordering changes each member's number.
        /// </summary>
        POINT,
        BOX,
        SPHERE,
        CIRCLE,
        LINE,
        Mesh,
    }

    //参考点
    public enum ORIPOINT
    {
        /// <summary>
        /// CENTER is 0, so it is the anchor an uninitialized field holds.
        /// </summary>
        CENTER,
        LEFT_UP,
        LEFT_BOTTOM,
        RIGHT_BOTTOM,
        RIGHT_UP,
        BOTTOM_CENTER,
        TOP_CENTER,
        LEFT_CENTER,
        RIGHT_CENTER,
    }

    public enum MESHEMIT_TYPE
    {
        ByVertex,
        ByTriangle,
    }

    //图发射方式
    public enum STYPE
    {
        BILLBOARD,
        BILLBOARD_SELF,
        XZ
    }

    public enum MAGTYPE
    {
        Fixed,
        Curve,
    }

    //旋转类型
    public enum RSTYPE
    {
        NONE,
        SIMPLE,//简化的支持
        CURVE,//复杂的curve支持
    }

    //曲线运动类型
    public enum GAFTTYPE
    {
        Planar,
        Spherical,
    }

    //发射方式
    public enum EEmitWay
    {
        ByRate,
        ByDistance,
        ByCurve,
    }

    //uv类型
    public enum UVTYPE
    {
        None,
        TextureSheetAnimation,
        Scroll,
    }

    public enum COLOR_CHANGE_TYPE
    {
        Constant,//当前颜色线性变化
        Gradient,//渐变，例如A,B颜色之间变化
        Random,//随机，在几种颜色中随机变化
    }
}

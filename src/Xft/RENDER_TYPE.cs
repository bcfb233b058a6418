/*
 * Enumerates four renderer kinds, numbered 0 to 3 in declaration order.
 */
using UnityEngine;

namespace Xft
{
    //render类型，和具体renderer对应，减少renderer的GetComponent消耗
    public enum RENDER_TYPE
    {
        Sprite,
        RibbonTrail,
        Cone,
        CustomMesh,
    }
}

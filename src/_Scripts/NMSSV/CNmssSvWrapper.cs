/*
 * Bridges to the native nmsssa library through cdecl P/Invoke, keeping numeric values behind
 * opaque long handles. A value is created with ctsvar, and the n-, f- or d-prefixed calls set,
 * get, add to or subtract from it as a long, float or double. It is released with rlsvar, or with
 * rlsvarall for all at once. NM_SECUREVAR_TYPE lists the codes that ctsvar takes as its int
 * argument.
 */
using System.Runtime.InteropServices;

namespace NMSSSV
{
    /// <summary>
    /// Holds no managed state: each variable lives on the native side and is reached only through
    /// the handle that ctsvar returned, so callers have to keep that handle for every later call.
    /// The wrapper does not record a handle's type, so choosing the matching call family is up to
    /// the caller.
    /// </summary>
    public static class CNmssSvWrapper
    {
        /// <summary>
        /// 변수만들기
        /// </summary>
        /// <param name="type">NM_SECUREVAR_TYPE</param>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern long ctsvar(int type);


        /// <summary>
        /// 값대입
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool setnvl(long hHandle, long value);


        /// <summary>
        /// 값가져오기
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern long getnvl(long hHandle);


        /// <summary>
        /// add
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nvlad(long hHandle, long value);


        /// <summary>
        /// subtract
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool nvlsu(long hHandle, long value);


        /// <summary>
        /// 값대입 float
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool setfvl(long hHandle, float value);


        /// <summary>
        /// 값가져오기 float
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern float getfvl(long hHandle);


        /// <summary>
        /// add float
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool fvlad(long hHandle, float value);


        /// <summary>
        /// subtract
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool fvlsu(long hHandle, float value);


        /// <summary>
        /// 값대입 double
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool setdvl(long hHandle, double value);


        /// <summary>
        /// 값가져오기 double
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern double getdvl(long hHandle);


        /// <summary>
        /// add double
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool dvlad(long hHandle, double value);


        /// <summary>
        /// subtract double
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool dvlsu(long hHandle, double value);


        /// <summary>
        /// 변수해제 long, double, float
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern void rlsvar(long hHandle);


        /// <summary>
        /// 변수해제 all
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl)]
        public static extern void rlsvarall();
    }

    /// <summary>
    /// ctsvar takes a plain int, so callers cast; for example, (int)NM_SECUREVAR_TYPE.S_INT passes
    /// 3. No member equals 0, so default(NM_SECUREVAR_TYPE) names no type.
    /// </summary>
    public enum NM_SECUREVAR_TYPE
    {
        ///////////////////// Signed ///////////////////
        S_BYTE      = 1,
        S_SHORT     = 2,
        /// <summary>
        /// The only integer calls in the wrapper take and return long, so every signed code here
        /// crosses the boundary as a long value.
        /// </summary>
        S_INT       = 3,
        S_LONG      = 4,
        S_INT64     = 5,
        ///////////////////// Real /////////////////////
        S_FLOAT     = 6,
        S_DOUBLE    = 7,
        ///////////////////// Unsigned /////////////////
        S_USHORT    = 8,
        S_UINT      = 9,
        S_ULONG     = 10,
        /// <summary>
        /// Unsigned values also travel through the long calls, so a ulong above long.MaxValue has
        /// to be cast unchecked: 18446744073709551615 becomes -1 on the way in and needs casting
        /// back on the way out.
        /// </summary>
        S_UINT64    = 11,
    };
}

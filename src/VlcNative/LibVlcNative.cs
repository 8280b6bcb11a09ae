/*
 * Exposes the native libvlc C API to managed code through P/Invoke declarations, plus three
 * helpers that copy managed strings into unmanaged memory before calling the native constructors.
 * CreateInstance builds an argv array of ANSI strings, while NewMediaFromPath and
 * NewMediaFromLocation each encode one string as null-terminated UTF-8. All three helpers free
 * their unmanaged buffers in finally blocks once the native call returns. The instance handle from
 * CreateInstance is the first argument of the media constructors and of LibvlcMediaPlayerNew, and
 * media handles reach a player through LibvlcMediaPlayerSetMedia; each handle type has its own
 * release entry point.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VlcNative
{
    internal static class LibVlcNative//libvlc
    {
        /// <summary>
        /// Private because the argv it takes must be an unmanaged array of string pointers, which
        /// only CreateInstance builds.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_new", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr LibvlcNew(int argc, IntPtr argv);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_release", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcRelease(IntPtr inst);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_get_version", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr LibvlcGetVersion();



        /// <summary>
        /// Both media constructors are private and take a pointer to a null-terminated byte string,
        /// so callers go through the helpers below, which do the UTF-8 encoding and the freeing.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_new_location", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr LibvlcMediaNewLocation(IntPtr p_instance, IntPtr psz_mrl);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_new_path", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr LibvlcMediaNewPath(IntPtr p_instance, IntPtr path);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_release", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaRelease(IntPtr p_md);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_new", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr LibvlcMediaPlayerNew(IntPtr p_libvlc_instance);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_set_media", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerSetMedia(IntPtr p_mi, IntPtr p_md);
        /// <summary>
        /// The window handle is passed as an int here, while the X window entry point below takes
        /// its drawable as a uint.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_set_hwnd", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerSetHwnd(IntPtr p_mi, int drawable);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_set_xwindow", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerSetXwindow(IntPtr p_mi, uint drawable);

        

        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_play", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerPlay(IntPtr p_mi);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_pause", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerPause(IntPtr p_mi);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_stop", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerStop(IntPtr p_mi);
        /// <summary>
        /// Works on a media handle, like LibvlcMediaGetDuration, not on a player handle.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_parse", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaParse(IntPtr p_md);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_set_rate", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LibvlcMediaPlayerSetRate(IntPtr p_mi, float rate);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_get_duration", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern long LibvlcMediaGetDuration(IntPtr p_md);
        /// <summary>
        /// Reads the player's current position, whereas LibvlcMediaGetDuration reads a media
        /// handle's length, so the two calls need different handles.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_get_time", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern long LibvlcMediaPlayerGetTime(IntPtr p_mi);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_set_time", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerSetTime(IntPtr p_mi, long i_time);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_media_player_release", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcMediaPlayerRelease(IntPtr p_mi);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_audio_get_volume", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LibvlcAudioGetVolume(IntPtr p_mi);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_audio_set_volume", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcAudioSetVolume(IntPtr p_mi, int i_volume);
        [System.Security.SuppressUnmanagedCodeSecurity]
        [DllImport("libvlc", EntryPoint = "libvlc_set_fullscreen", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void LibvlcSetFullscreen(IntPtr p_mi, int b_fullscreen);

        /// <summary>
        /// Each argument becomes its own ANSI HGlobal string, and its pointer goes into an
        /// ArgvBlock. The block is marshaled into one contiguous unmanaged buffer, which is passed
        /// as argv with args.Length as argc. At most 11 arguments fit: a twelfth would throw
        /// IndexOutOfRangeException while the pointer array is being filled. Slots past args.Length
        /// stay IntPtr.Zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr CreateInstance(string[] args)
        {
            LibVlcNative.ArgvBlock block = default(LibVlcNative.ArgvBlock);
            // The length must equal the SizeConst of 11 on ArgvBlock.Pointers, because the
            // marshaler copies that many elements inline.
            block.Pointers = new IntPtr[11];
            int index;
            for (index = 0; index < args.Length; index++)
            {
                block.Pointers[index] = Marshal.StringToHGlobalAnsi(args[index]);
            }
            IntPtr buffer = IntPtr.Zero;
            int size;
            int freeIndex;
            IntPtr result;
            try
            {
                // This is eleven pointer sizes, for example 11 × 8 = 88 bytes in a 64-bit process
                // or 11 × 4 = 44 bytes in a 32-bit one.
                size = Marshal.SizeOf(typeof(LibVlcNative.ArgvBlock));
                buffer = Marshal.AllocHGlobal(size);
                // fDeleteOld is false because the buffer was just allocated and holds no earlier
                // structure to clean up.
                Marshal.StructureToPtr(block, buffer, false);
                result = LibVlcNative.LibvlcNew(args.Length, buffer);
            }
            finally
            {
                // The argument strings and the argv buffer only need to live for the duration of
                // the libvlc_new call, so they are freed here whether the call returned or threw.
                for (freeIndex = 0; freeIndex < args.Length; freeIndex++)
                {
                    if (block.Pointers[freeIndex] != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(block.Pointers[freeIndex]);
                    }
                }
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the raw media handle from libvlc_media_new_path, after handing it a
        /// null-terminated UTF-8 copy of the path. For example, "é.mp4" encodes to 6 bytes, because
        /// é takes two, so a 7-byte buffer is allocated with the terminator at offset 6.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr NewMediaFromPath(IntPtr instance, string path)
        {
            IntPtr result;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(path);
                buffer = Marshal.AllocHGlobal(bytes.Length + 1);
                Marshal.Copy(bytes, 0, buffer, bytes.Length);
                // Encoding.GetBytes and Marshal.Copy add no terminator, so the extra byte
                // allocated above is set to zero here to end the C string.
                Marshal.WriteByte(buffer, bytes.Length, 0);
                result = LibVlcNative.LibvlcMediaNewPath(instance, buffer);
            }
            finally
            {
                // The buffer is freed as soon as the native call ends, whether or not it threw.
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            return result;
        }
        /// <summary>
        /// Follows the same encoding, termination and freeing steps as NewMediaFromPath; only the
        /// native entry point called differs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr NewMediaFromLocation(IntPtr instance, string location)
        {
            IntPtr result;
            IntPtr buffer = IntPtr.Zero;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(location);
                buffer = Marshal.AllocHGlobal(bytes.Length + 1);
                Marshal.Copy(bytes, 0, buffer, bytes.Length);
                Marshal.WriteByte(buffer, bytes.Length, 0);
                result = LibVlcNative.LibvlcMediaNewLocation(instance, buffer);
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            return result;
        }
        /// <summary>
        /// Because of the ByValArray layout, the struct marshals as a flat run of 11 pointers,
        /// which is the shape libvlc_new reads as its argv.
        /// </summary>
        internal struct ArgvBlock
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public IntPtr[] Pointers;
        }
    }
}

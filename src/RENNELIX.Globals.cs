/*
 * Seek origins, numbered like SEEK_SET, SEEK_CUR and SEEK_END in C.
 */
namespace RENNELIX {
	public enum E_N_STREAM_SEEK {
		IBL_N_STREAM_SEEK_END = 2, IBL_N_STREAM_SEEK_CUR = 1, IBL_N_STREAM_SEEK_SET = 0
	} // E_N_STREAM_SEEK
}

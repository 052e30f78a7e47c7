enum JavaStreamType
{
	/// <summary>
	/// Java stream types; None comes last, so the default is InputStream, not None.
	/// </summary>
	InputStream, OutputStream, FileInputStream, FileOutputStream, ByteArrayInputStream, ByteArrayOutputStream, FileReader, FileWriter, InputStreamReader, OutputStreamWriter, None
}

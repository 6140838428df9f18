/*
 * Reads and writes a file of fixed-length ASCII records and keeps one record in memory as the
 * current one. Each record holds eight bar-separated user field names. Open must succeed first: it
 * opens the stream, derives the record count from the file length and creates the in-memory record
 * that the other methods read or fill. Navigation methods move the current record number and load
 * that record into CurrParamsRec. UpdateRecord and AppendRecord format CurrParamsRec back to text
 * and write it at the current slot or past the last one, and errors show a message box and return
 * false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;

public class ParamsFile {
    /// <summary>
    /// Byte length of one record slot; offsets are RecordNb times this, so record 2 starts at byte
    /// 338.
    /// </summary>
    private const int PARAMSRECLEN = 169;

    public string ParamsFilename;
    private FileStream fsParams;
    public long RecordCount;
    public string ParamsRecStr;
    public ParamsMemRecord CurrParamsRec;
    public long CurrRecordNb;
    public int UFIELDNAMELEN = 20;

    public ParamsFile(string Filename) {
	ParamsFilename = Filename;
	fsParams = null;
	RecordCount = 0;
	CurrRecordNb = 0;
	ParamsRecStr = "";
    }
    public Boolean Open() {

	    CurrRecordNb = 0L;
	    if(!File.Exists(ParamsFilename)) {
		MessageBox.Show("No Params File Found","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
		return false;
	    }
	    try {
		fsParams = File.Open(ParamsFilename,FileMode.Open,FileAccess.ReadWrite);
		// Integer division drops a trailing partial record, so a 400-byte file counts as 2
		// records.
		RecordCount = fsParams.Length / PARAMSRECLEN;
		if(RecordCount <= 0) {
		    fsParams.Close();
		    MessageBox.Show("Params File is Empty","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
		    return false;
		}
		// The in-memory record exists only after a successful open; InitCurrParamsRec and the read
		// and write methods all use it.
		CurrParamsRec = new ParamsMemRecord();
		return true;

	    }
	    catch(Exception e) {
		RecordCount = 0;
		MessageBox.Show("Error Opening Params File  " + e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
		return false;
	    }
    }
    public void Close() {
	if(fsParams != null)
	    fsParams.Close();
    }

    public void InitCurrParamsRec() {
	CurrParamsRec.UserFieldName1 = "";
	CurrParamsRec.UserFieldName2 = "";
	CurrParamsRec.UserFieldName3 = "";
	CurrParamsRec.UserFieldName4 = "";
	CurrParamsRec.UserFieldName5 = "";
	CurrParamsRec.UserFieldName6 = "";
	CurrParamsRec.UserFieldName7 = "";
	CurrParamsRec.UserFieldName8 = "";
    }
    public Boolean ReadRecord(long RecordNb) {
	try {
	    Encoding enc = Encoding.ASCII;
	    byte[] data = new byte[PARAMSRECLEN];

	    fsParams.Seek(RecordNb * PARAMSRECLEN,SeekOrigin.Begin);
	    fsParams.Read(data,0,PARAMSRECLEN);
	    ParamsRecStr = enc.GetString(data,0,PARAMSRECLEN);
	    // Trim strips the column padding. A record with fewer than seven bars throws on indexing,
	    // and the catch below reports it.
	    string[] Split = ParamsRecStr.Split(new Char[] {'|'});
	    CurrParamsRec.UserFieldName1 = Split[0].Trim();
	    CurrParamsRec.UserFieldName2 = Split[1].Trim();
	    CurrParamsRec.UserFieldName3 = Split[2].Trim();
	    CurrParamsRec.UserFieldName4 = Split[3].Trim();
	    CurrParamsRec.UserFieldName5 = Split[4].Trim();
	    CurrParamsRec.UserFieldName6 = Split[5].Trim();
	    CurrParamsRec.UserFieldName7 = Split[6].Trim();
	    CurrParamsRec.UserFieldName8 = Split[7].Trim();
	    CurrRecordNb = RecordNb;
	    return true;
	}
	catch(Exception e) {
	    MessageBox.Show("Error Reading Params File  " + e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
	    return false;

	}
    }
    private Boolean WriteRecord(long RecordNb) {
	try {
	    
	    Encoding enc = Encoding.ASCII;
	    byte[] data;
	    // Each name is right-aligned in a field at least 20 characters wide, so eight fields,
	    // eight bars and CRLF give 170 characters; the write below copies only the first
	    // PARAMSRECLEN bytes of the encoded text.
	    ParamsRecStr = String.Format("{0,20}|{1,20}|{2,20}|{3,20}|{4,20}|{5,20}|{6,20}|{7,20}|\r\n",
			CurrParamsRec.UserFieldName1,CurrParamsRec.UserFieldName2,
			CurrParamsRec.UserFieldName3,CurrParamsRec.UserFieldName4,
			CurrParamsRec.UserFieldName5,CurrParamsRec.UserFieldName6,
			CurrParamsRec.UserFieldName7,CurrParamsRec.UserFieldName8);
	    data = enc.GetBytes(ParamsRecStr);
	    fsParams.Seek(RecordNb * PARAMSRECLEN,SeekOrigin.Begin);
	    fsParams.Write(data,0,PARAMSRECLEN);
	    // Recomputed because a write at the end grows the file, which lets the next AppendRecord
	    // land one slot further on.
	    RecordCount = fsParams.Length / PARAMSRECLEN;
	    return true;
	}
	catch(Exception e) {
	    MessageBox.Show("Error Writing Params File  " + e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
	    return false;

	}
    }
    public Boolean UpdateRecord() {
	return(WriteRecord(CurrRecordNb));
    }
    public Boolean AppendRecord() {
	// RecordCount is the first slot past the last whole record, so this writes at the end of the
	// file.
	return(WriteRecord(RecordCount));
    }

    public Boolean ReadFirstRecord() {
	CurrRecordNb = 0;
	if(!ReadRecord(CurrRecordNb))
	    return false;
	return true;
    }
    public Boolean ReadNextRecord() {
	// With 3 records and the current one at 2, 2 + 1 >= 3 returns false and the position stays
	// put.
	if(CurrRecordNb + 1 >= RecordCount)
	    return false;
	// The number is advanced before the read, so a failed read leaves it pointing at the record
	// that did not load.
	CurrRecordNb++;
	if(!ReadRecord(CurrRecordNb))
	    return false;
	return true;
    }
    public Boolean ReadPrevRecord() {
	if(CurrRecordNb - 1 < 0)
	    return false;
	CurrRecordNb--;
	if(!ReadRecord(CurrRecordNb))
	    return false;
	return true;
    }
    public Boolean ReadLastRecord() {
	// On an opened file RecordCount is at least 1, so this is record 0 when the file holds a
	// single record.
	CurrRecordNb = RecordCount - 1;
	if(!ReadRecord(CurrRecordNb))
	    return false;
	return true;
    }
    public class ParamsMemRecord {
	public string UserFieldName1,UserFieldName2,UserFieldName3,UserFieldName4,
		    UserFieldName5,UserFieldName6,UserFieldName7,UserFieldName8;

    }
}

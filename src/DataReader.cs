/*
 * Reads seven skill records from the Data/Skilldata resource into the skill array at start and
 * keeps them across scene loads. Each record is a one-byte ID, then three Big5 text fields of 60
 * bytes, three ASCII fields of 30 bytes, and an unsigned 16-bit value. Every text field is
 * preceded by one byte that ReadString skips.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class DataReader : MonoBehaviour
{
    Encoding unicode;
    Encoding coder;
    public rSkilldata[] skill = new rSkilldata[7];
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        unicode = Encoding.Unicode;
        coder = Encoding.GetEncoding("big5");
        LoadSkilldata();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ReadString(int length, BinaryReader br, StrLanguage Lg, out string o_str)
    {
        byte[] bryte = new byte[length];
        br.ReadByte();
        bryte = br.ReadBytes(length);
        if (Lg == StrLanguage.L_Chinese)
        {
            // Chinese bytes are converted from Big5 to UTF-16 before decoding. All length bytes
            // are decoded, so any fill bytes stay in the resulting string.
            bryte = Encoding.Convert(coder, unicode, bryte);
            o_str = Encoding.Unicode.GetString(bryte);
        }
        else
        {
            o_str = Encoding.ASCII.GetString(bryte);
        }
    }
	
    public void LoadSkilldata()
    {
		Object skilldata = (Object)Resources.Load("Data/Skilldata", typeof(TextAsset));	
		TextAsset txt_obj = skilldata as TextAsset;
		MemoryStream memoryStream = new MemoryStream(txt_obj.bytes);	
		BinaryReader binaryReader = new BinaryReader(memoryStream);
        try
        {
            int iIndex = 0;
            while (true)
            {
                skill[iIndex].SkillID = binaryReader.ReadByte();
                ReadString(0x3c, binaryReader, StrLanguage.L_Chinese, out skill[iIndex].SkillName_CN);
                ReadString(0x3c, binaryReader, StrLanguage.L_Chinese, out skill[iIndex].SkillInfo_CN);
                ReadString(0x3c, binaryReader, StrLanguage.L_Chinese, out skill[iIndex].SkillEff_CN);
                ReadString(30, binaryReader, StrLanguage.L_English, out skill[iIndex].SkillName_EN);
                ReadString(30, binaryReader, StrLanguage.L_English, out skill[iIndex].SkillInfo_EN);
                ReadString(30, binaryReader, StrLanguage.L_English, out skill[iIndex].SkillEff_EN);
                skill[iIndex].ValueX = binaryReader.ReadUInt16();
                iIndex++;
                // Stops after index 6, which fills the seven slots. A shorter file ends the loop
                // through EndOfStreamException and leaves the later slots untouched.
                if (iIndex > 6)
                {
                    break;
                }
            }
        }
        catch (EndOfStreamException exception2)
        {
            exception2.ToString();
        }
	}
}

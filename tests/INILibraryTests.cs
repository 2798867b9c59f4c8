/*
 * Checks INI_Library against a file in the temp folder. Each test deletes the file first so
 * nothing from earlier runs is read, then writes keys and reads them back as strings or integers.
 * The tests cover defaults for missing keys, truncation by buffer size and removal through null
 * arguments.
 */
using System.IO;
using INI_Librarys;
using Xunit;

namespace Tests
{
    public class INILibraryTests
    {
        readonly string ini = Path.Combine(Path.GetTempPath(), "INILibraryTests.ini");

        [Fact]
        public void Written_values_read_back_as_string_or_number()
        {
            File.Delete(ini);
            INI_Library.WriteINI("Options", "Name", "レジストリ", ini);
            INI_Library.WriteINI("Options", "Count", "42", ini);
            Assert.Equal("レジストリ", INI_Library.ReadINI_String("Options", "Name", "", 64, ini));
            Assert.Equal(42, INI_Library.ReadINI_Int("Options", "Count", 0, ini));
            // 無いキーは既定値、bufSize - 1 文字を超える値は切られる
            Assert.Equal("none", INI_Library.ReadINI_String("Options", "Missing", "none", 64, ini));
            Assert.Equal(7, INI_Library.ReadINI_Int("Options", "Missing", 7, ini));
            // With bufSize 2 only one character fits, so "42" comes back as "4".
            Assert.Equal("4", INI_Library.ReadINI_String("Options", "Count", "", 2, ini));
        }

        [Fact]
        public void Null_value_deletes_the_key_and_null_key_the_section()
        {
            File.Delete(ini);
            INI_Library.WriteINI("A", "Key1", "1", ini);
            INI_Library.WriteINI("A", "Key2", "2", ini);
            INI_Library.WriteINI("B", "Key1", "3", ini);
            // A null value removes just Key1 from section A, while Key2 and section B stay.
            INI_Library.WriteINI("A", "Key1", null, ini);
            Assert.Equal("gone", INI_Library.ReadINI_String("A", "Key1", "gone", 16, ini));
            Assert.Equal("2", INI_Library.ReadINI_String("A", "Key2", "gone", 16, ini));
            // A null key removes the whole of section A, yet B's Key1 still reads as "3".
            INI_Library.WriteINI("A", null, null, ini);
            Assert.Equal("gone", INI_Library.ReadINI_String("A", "Key2", "gone", 16, ini));
            Assert.Equal("3", INI_Library.ReadINI_String("B", "Key1", "gone", 16, ini));
        }
    }
}

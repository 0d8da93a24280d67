namespace Wish.IO
{
    /// <summary>
    /// Members are declared in the order the import runs its steps: read, temp, check, write.
    /// </summary>
    public enum ImportStepEnum
    {
        ReadExcel,
        WriteToTemp,
        CheckDatabase,
        WriteToDatabase,
    }

    public delegate void ImportStepHandler(ImportStepEnum step, int recordcount);
}

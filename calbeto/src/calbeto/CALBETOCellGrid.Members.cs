namespace calbeto
{
    // The other half of the cell grid window: the inner grid control it forwards to and its cell event.
    partial class CALBETOCellGrid
    {
        private CALBETOCellGridCtrl _calbetoCellGridCtrl;

        private readonly CellEvent _cellEvent = new CellEvent();

        class CellEvent
        {
            public CellGridMemberFunction Handlers;

            public void Fire(int nRowIndex, int nColumnIndex)
            {
                if (Handlers != null)
                {
                    Handlers(nRowIndex, nColumnIndex);
                }
            }
        }
    }
}

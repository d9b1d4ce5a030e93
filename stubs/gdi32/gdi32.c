/* Stand-in for the Windows GDI function GetDeviceCaps (gdi32.dll), which the reports'
   MarginInfo asks for the printer's page size and unprintable margins. Under Mono the
   print graphics starts at the paper's edge, so the physical offsets are 0; the page is
   an A4 sheet at 600 dpi. */
#define HORZSIZE 4
#define VERTSIZE 6
#define HORZRES 8
#define VERTRES 10
#define PHYSICALOFFSETX 112
#define PHYSICALOFFSETY 113

int GetDeviceCaps(void *hdc, int index)
{
	switch (index) {
	case HORZSIZE: return 210;
	case VERTSIZE: return 297;
	case HORZRES: return 4961;
	case VERTRES: return 7016;
	case PHYSICALOFFSETX:
	case PHYSICALOFFSETY: return 0;
	}
	return 0;
}

/* Stand-in for the Gdi32 call that NotifyForm imports (CreateRoundRectRgn), which Mono does not have.
   Built into libralrovo_gdi32.so and mapped from "Gdi32.dll" by RalroVo.exe.config. Under Mono a
   region handle is a libgdiplus region, which Region.FromHrgn copies. */
typedef struct GpPath GpPath;
typedef struct GpRegion GpRegion;

int GdipCreatePath(int fillMode, GpPath **path);
int GdipAddPathArcI(GpPath *path, int x, int y, int width, int height, float startAngle, float sweepAngle);
int GdipClosePathFigure(GpPath *path);
int GdipCreateRegionPath(GpPath *path, GpRegion **region);
int GdipDeletePath(GpPath *path);

/* The rectangle from (left, top) to (right, bottom) with corners rounded by an ellipse of the given size. */
GpRegion *CreateRoundRectRgn(int left, int top, int right, int bottom, int ellipseWidth, int ellipseHeight)
{
    GpPath *path = 0;
    GpRegion *region = 0;
    if (GdipCreatePath(0, &path) != 0)
        return 0;
    GdipAddPathArcI(path, left, top, ellipseWidth, ellipseHeight, 180, 90);
    GdipAddPathArcI(path, right - ellipseWidth, top, ellipseWidth, ellipseHeight, 270, 90);
    GdipAddPathArcI(path, right - ellipseWidth, bottom - ellipseHeight, ellipseWidth, ellipseHeight, 0, 90);
    GdipAddPathArcI(path, left, bottom - ellipseHeight, ellipseWidth, ellipseHeight, 90, 90);
    GdipClosePathFigure(path);
    GdipCreateRegionPath(path, &region);
    GdipDeletePath(path);
    return region;
}

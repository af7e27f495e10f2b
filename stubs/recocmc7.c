/*
 * Stand-in for recocmc7.dll, the native CMC-7 recognizer declared in src/CMC7Demo/CMC7Demo.cs.
 * It reads CMC-7 lines from clean bitmaps: the seven strokes of each character are found as runs
 * of dark columns, and the positions of the two long gaps among their six gaps name the
 * character. Only the seven functions the project calls are here.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <unistd.h>
#include <sys/stat.h>

#define CMC7_OK 0
#define CMC7_NOMEM -1
#define CMC7_NORESOURCE -2
#define CMC7_INVALIDHANDLE -3
#define CMC7_INVALIDDIB -4
#define CMC7_INVALIDLINE -5
#define CMC7_DIBBITSPERPIXELUNSUPPORTED -8
#define CMC7_NOLICENSE -10

#define MAX_SESSIONS 64

/* Field order of CMC7Demo.Rect. */
typedef struct { int Top, Left, Right, Bottom; } Rect;

typedef struct {
	int open;
	int has_result;
	int length;
	char *chars;
	float *confidences;
	Rect *rects;
} Session;

static Session sessions[MAX_SESSIONS];

/* The gap positions (1 to 6) of the two long gaps, by character. */
static const struct { int a, b; char c; } table[] = {
	{3, 4, '0'}, {1, 5, '1'}, {2, 3, '2'}, {1, 3, '3'}, {1, 4, '4'},
	{4, 5, '5'}, {3, 5, '6'}, {1, 2, '7'}, {2, 5, '8'}, {2, 4, '9'},
	{1, 6, ':'}, {2, 6, '<'}, {3, 6, ';'}, {4, 6, '='}, {5, 6, '>'},
};

static Session *find(int handle)
{
	if (handle < 1 || handle > MAX_SESSIONS || !sessions[handle - 1].open)
		return NULL;
	return &sessions[handle - 1];
}

static void clear_result(Session *s)
{
	free(s->chars);
	free(s->confidences);
	free(s->rects);
	s->chars = NULL;
	s->confidences = NULL;
	s->rects = NULL;
	s->length = 0;
	s->has_result = 0;
}

int CMC7_Init(const char *Name, const char *Key, int *Session_)
{
	int i;
	if (!Name || !Key || strcmp(Name, "demo") != 0 || strcmp(Key, "demo") != 0)
		return CMC7_NOLICENSE;
	for (i = 0; i < MAX_SESSIONS; i++) {
		if (!sessions[i].open) {
			memset(&sessions[i], 0, sizeof sessions[i]);
			sessions[i].open = 1;
			*Session_ = i + 1;
			return CMC7_OK;
		}
	}
	return CMC7_NORESOURCE;
}

int CMC7_Done(int Session_)
{
	Session *s = find(Session_);
	if (!s)
		return CMC7_INVALIDHANDLE;
	clear_result(s);
	s->open = 0;
	return CMC7_OK;
}

static uint32_t u32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }
static uint16_t u16(const unsigned char *p) { return p[0] | p[1] << 8; }

/* Reads the whole file behind a descriptor; NULL where it can't. */
static unsigned char *read_all(int fd, size_t *size)
{
	struct stat st;
	unsigned char *buf;
	size_t done = 0;
	if (fd <= 0 || fstat(fd, &st) != 0 || st.st_size <= 0)
		return NULL;
	buf = malloc(st.st_size);
	if (!buf)
		return NULL;
	while (done < (size_t)st.st_size) {
		ssize_t n = pread(fd, buf + done, st.st_size - done, done);
		if (n <= 0) {
			free(buf);
			return NULL;
		}
		done += n;
	}
	*size = done;
	return buf;
}

/* Sorts the copy v of the n values in gaps. */
static double median(const int *gaps, int *v, int n)
{
	int i, j, t;
	memcpy(v, gaps, n * sizeof *v);
	for (i = 1; i < n; i++)
		for (j = i; j > 0 && v[j - 1] > v[j]; j--) {
			t = v[j]; v[j] = v[j - 1]; v[j - 1] = t;
		}
	return n % 2 ? v[n / 2] : (v[n / 2 - 1] + v[n / 2]) / 2.0;
}

/* One character from its strokes and the gaps between them. */
static char classify(const int *gaps, int strokes, float *confidence)
{
	int i, a = -1, b = -1, wide_short = 0, narrow_long;
	double ratio;
	*confidence = 0;
	if (strokes != 7)
		return '?';
	for (i = 0; i < 6; i++) {
		if (a < 0 || gaps[i] > gaps[a]) {
			b = a;
			a = i;
		} else if (b < 0 || gaps[i] > gaps[b])
			b = i;
	}
	for (i = 0; i < 6; i++)
		if (i != a && i != b && gaps[i] > wide_short)
			wide_short = gaps[i];
	narrow_long = gaps[b];
	ratio = (double)narrow_long / wide_short;
	*confidence = ratio >= 1.5 ? 100 : ratio <= 1 ? 0 : (float)((ratio - 1) / 0.5 * 100);
	if (a > b) {
		i = a; a = b; b = i;
	}
	for (i = 0; i < (int)(sizeof table / sizeof table[0]); i++)
		if (table[i].a == a + 1 && table[i].b == b + 1)
			return table[i].c;
	return '?';
}

int CMC7_Read(int Session_, int DIBHandle, int SingleLine)
{
	Session *s = find(Session_);
	unsigned char *dib, *bits;
	const unsigned char *palette;
	size_t size;
	uint32_t header, compression, colours;
	size_t stride, offset;
	int width, height, rows, bpp, x, y, n, i, strokes = 0, ngaps, first, chars = 0, result;
	int *top = NULL, *bottom = NULL, *starts = NULL, *ends = NULL, *gaps = NULL;
	double limit;
	(void)SingleLine; /* the bitmap is always read as one line */
	if (!s)
		return CMC7_INVALIDHANDLE;
	clear_result(s);
	dib = read_all(DIBHandle, &size);
	if (!dib)
		return CMC7_INVALIDDIB;
	header = size >= 40 ? u32(dib) : 0;
	width = header ? (int)u32(dib + 4) : 0;
	height = header ? (int)u32(dib + 8) : 0;
	if (header < 40 || header > size || width <= 0 || height == 0) {
		free(dib);
		return CMC7_INVALIDDIB;
	}
	bpp = u16(dib + 14);
	compression = u32(dib + 16);
	colours = u32(dib + 32);
	if (!((compression == 0 && (bpp == 1 || bpp == 8 || bpp == 24 || bpp == 32))
			|| (compression == 3 && bpp == 32))) {
		free(dib);
		return CMC7_DIBBITSPERPIXELUNSUPPORTED;
	}
	if (bpp <= 8 && (colours == 0 || colours > (1u << bpp)))
		colours = 1u << bpp;
	rows = height < 0 ? -height : height;
	stride = ((size_t)width * bpp + 31) / 32 * 4;
	/* masks follow a plain BITMAPINFOHEADER; they are read as BGRX */
	offset = header + (compression == 3 && header == 40 ? 12 : 0);
	palette = dib + offset;
	offset += (size_t)colours * 4;
	if (offset > size || (size - offset) / stride < (size_t)rows) {
		free(dib);
		return CMC7_INVALIDDIB;
	}
	bits = dib + offset;

	result = CMC7_NOMEM;
	top = malloc(width * sizeof *top);
	bottom = malloc(width * sizeof *bottom);
	starts = malloc(width * sizeof *starts);
	ends = malloc(width * sizeof *ends);
	gaps = malloc(2 * (size_t)width * sizeof *gaps); /* the gaps, then a sorted copy */
	s->chars = malloc((size_t)width + 1);
	s->confidences = malloc(width * sizeof *s->confidences);
	s->rects = malloc(width * sizeof *s->rects);
	if (!top || !bottom || !starts || !ends || !gaps || !s->chars || !s->confidences || !s->rects)
		goto done;

	/* the dark rows of each column, rows counted from the top */
	for (x = 0; x < width; x++)
		top[x] = -1;
	for (y = 0; y < rows; y++) {
		const unsigned char *row = bits + (size_t)(height < 0 ? y : rows - 1 - y) * stride;
		for (x = 0; x < width; x++) {
			const unsigned char *c;
			int dark;
			if (bpp <= 8) {
				uint32_t index = bpp == 1 ? (row[x / 8] >> (7 - x % 8)) & 1 : row[x];
				if (index >= colours)
					continue;
				c = palette + index * 4;
			} else
				c = row + (size_t)x * (bpp / 8);
			dark = 299 * c[2] + 587 * c[1] + 114 * c[0] < 128000;
			if (dark) {
				if (top[x] < 0)
					top[x] = y;
				bottom[x] = y;
			}
		}
	}

	/* strokes: runs of ink columns */
	for (x = 0; x < width; x++) {
		if (top[x] < 0)
			continue;
		if (strokes == 0 || ends[strokes - 1] != x - 1)
			starts[strokes++] = x;
		ends[strokes - 1] = x;
	}
	ngaps = strokes > 1 ? strokes - 1 : 0;
	for (i = 0; i < ngaps; i++)
		gaps[i] = starts[i + 1] - ends[i] - 1;
	limit = ngaps ? 2.5 * median(gaps, gaps + width, ngaps) : 0;

	/* characters: a gap wider than 2.5 times the median gap ends one */
	for (first = 0, i = 0; i < strokes; i++) {
		if (i < ngaps && gaps[i] <= limit)
			continue;
		Rect *r = &s->rects[chars];
		s->chars[chars] = classify(gaps + first, i - first + 1, &s->confidences[chars]);
		r->Left = starts[first];
		r->Right = ends[i];
		r->Top = rows;
		r->Bottom = -1;
		for (n = starts[first]; n <= ends[i]; n++) {
			if (top[n] >= 0 && top[n] < r->Top)
				r->Top = top[n];
			if (bottom[n] > r->Bottom)
				r->Bottom = bottom[n];
		}
		chars++;
		first = i + 1;
	}
	s->chars[chars] = 0;
	s->length = chars;
	s->has_result = 1;
	result = CMC7_OK;
done:
	if (result != CMC7_OK)
		clear_result(s);
	free(top);
	free(bottom);
	free(starts);
	free(ends);
	free(gaps);
	free(dib);
	return result;
}

/* The session's last result as line 0; NULL with *error set where there is none. */
static Session *line(int Session_, int Line, int *error)
{
	Session *s = find(Session_);
	*error = !s ? CMC7_INVALIDHANDLE : !s->has_result || Line != 0 ? CMC7_INVALIDLINE : CMC7_OK;
	return *error == CMC7_OK ? s : NULL;
}

int CMC7_ResultLineLength(int Session_, int Line, int *Length)
{
	int error;
	Session *s = line(Session_, Line, &error);
	if (s)
		*Length = s->length;
	return error;
}

int CMC7_ResultLineChars(int Session_, int Line, char *Buffer)
{
	int error;
	Session *s = line(Session_, Line, &error);
	if (s)
		memcpy(Buffer, s->chars, s->length + 1);
	return error;
}

int CMC7_ResultLineConfidences(int Session_, int Line, float *Buffer)
{
	int error;
	Session *s = line(Session_, Line, &error);
	if (s)
		memcpy(Buffer, s->confidences, s->length * sizeof *Buffer);
	return error;
}

int CMC7_ResultLineRects(int Session_, int Line, Rect *Buffer)
{
	int error;
	Session *s = line(Session_, Line, &error);
	if (s)
		memcpy(Buffer, s->rects, s->length * sizeof *Buffer);
	return error;
}

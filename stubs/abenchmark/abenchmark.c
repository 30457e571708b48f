/*
 * Stand-in for the native abenchmark library that Benchmark.cs loads through
 * DllImport. A plain stand-in: the real library is not available and its native
 * test suite is not rebuilt. Strings cross as UTF-8 char*.
 */
#define _POSIX_C_SOURCE 200809L

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_ID 41
#define VALID_ID(id) ((id) >= 1 && (id) <= MAX_ID)
#define BENCH_LEN 4096
#define BENCH_US 50000L /* galbevio_benchmark runs passes for about 50 ms */

static int scores[MAX_ID + 1]; /* index 1..41, index 0 unused */
static volatile double bench_sink; /* keeps the benchmark work from being optimised out */

/* Group score id, then the test ids summed into it (0 ends the list). */
static const int groups[][5] = {
	{30, 1, 2, 0},       /* RAM */
	{31, 3, 4, 5, 0},    /* CPU math */
	{32, 7, 8, 9, 0},    /* CPU app */
	{33, 10, 11, 0},     /* CPU multi */
	{34, 6, 16, 0},      /* UX security */
	{35, 14, 15, 0},     /* UX data */
	{36, 17, 18, 19, 0}, /* UX game */
	{37, 20, 21, 22, 0}, /* UX image */
	{38, 12, 13, 25, 0}, /* UX IO */
	{39, 23, 0},         /* Garden */
	{40, 24, 0},         /* Marooned */
};

static FILE *open_file(const char *path, const char *mode)
{
	return path ? fopen(path, mode) : NULL;
}

void galbevio_resetScores(void)
{
	memset(scores, 0, sizeof scores);
}

void galbevio_saveScore(int uid, int score)
{
	if (VALID_ID(uid))
		scores[uid] = score;
}

int galbevio_getScore(int uid)
{
	return VALID_ID(uid) ? scores[uid] : 0;
}

/* Returns how many "id score" pairs were read (0 when there is no file). */
int galbevio_loadScores(const char *path)
{
	FILE *f;
	int id, score, count = 0;
	galbevio_resetScores();
	if (!(f = open_file(path, "r")))
		return 0;
	for (; fscanf(f, "%d %d", &id, &score) == 2; count++)
		galbevio_saveScore(id, score);
	fclose(f);
	return count;
}

void galbevio_writeScores(const char *path)
{
	FILE *f;
	int id;
	if (!(f = open_file(path, "w")))
		return;
	for (id = 1; id <= MAX_ID; id++)
		if (scores[id] != 0)
			fprintf(f, "%d %d\n", id, scores[id]);
	fclose(f);
}

void galbevio_finishScores(void)
{
	size_t g;
	int i, sum, total = 0;
	for (g = 0; g < sizeof groups / sizeof groups[0]; g++) {
		for (sum = 0, i = 1; groups[g][i] != 0; i++)
			sum += scores[groups[g][i]];
		scores[groups[g][0]] = sum;
		total += sum;
	}
	scores[41] = total;
}

int galbevio_saveData(const char *path, const char *text)
{
	FILE *f;
	int ok;
	if (!(f = open_file(path, "wb")))
		return -1;
	ok = fputs(text ? text : "", f) >= 0;
	return fclose(f) == 0 && ok ? 0 : -1;
}

char *galbevio_loadData(const char *path)
{
	FILE *f;
	char *buf = NULL;
	long size;
	if (!(f = open_file(path, "rb")))
		return NULL;
	if (fseek(f, 0, SEEK_END) == 0 && (size = ftell(f)) >= 0
	    && fseek(f, 0, SEEK_SET) == 0 && (buf = malloc((size_t)size + 1)))
		buf[fread(buf, 1, (size_t)size, f)] = '\0';
	fclose(f);
	return buf;
}

void galbevio_freeData(char *p)
{
	free(p);
}

static int env_setting(const char *name)
{
	const char *v = getenv(name);
	return v ? atoi(v) : 0;
}

int galbevio_autoRun(void)
{
	return env_setting("ABENCHMARK_AUTORUN");
}

int galbevio_isLowMemory(void)
{
	return env_setting("ABENCHMARK_LOWMEMORY");
}

/* Prints the label, then the text with newlines escaped as \n. */
static void print_text(const char *label, const char *s)
{
	fputs(label, stdout);
	for (s = s ? s : "(null)"; *s; s++)
		if (*s == '\n')
			fputs("\\n", stdout);
		else
			putchar(*s);
}

void galbevio_startCallBack(const char *data)
{
	print_text("startCallBack: ", data);
	putchar('\n');
	fflush(stdout);
}

void galbevio_finishCallBack(const char *path, const char *data1, const char *data2)
{
	print_text("finishCallBack: path=", path);
	print_text(" data1=", data1);
	print_text(" data2=", data2);
	putchar('\n');
	fflush(stdout);
}

/* Decodes nothing and returns NULL. */
char *galbevio_getString(const char *s, int v2, int v3)
{
	(void)s, (void)v2, (void)v3;
	return NULL;
}

/* The same arithmetic loop for every type; the score is elements per microsecond. */
int galbevio_benchmark(int type, const char *path)
{
	static unsigned buf[BENCH_LEN];
	struct timespec start, now;
	unsigned x = (unsigned)type * 2654435761u + 1u;
	double acc = 0.0;
	long passes = 0, us, score;
	int i;
	(void)path;
	clock_gettime(CLOCK_MONOTONIC, &start);
	do {
		for (i = 0; i < BENCH_LEN; i++) {
			x = x * 1103515245u + 12345u;
			buf[i] = (buf[i] ^ x) + (unsigned)i;
			acc += (double)(buf[i] & 0xffffu) * 0.5 - acc * 0.001;
		}
		passes++;
		clock_gettime(CLOCK_MONOTONIC, &now);
		us = (now.tv_sec - start.tv_sec) * 1000000L + (now.tv_nsec - start.tv_nsec) / 1000L;
	} while (us < BENCH_US);
	bench_sink = acc;
	score = passes * BENCH_LEN / (us > 0 ? us : 1);
	return (int)score;
}

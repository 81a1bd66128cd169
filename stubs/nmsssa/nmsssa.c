/* Stand-in for the native secure-variable library nmsssa that NMSSSV.CNmssSvWrapper imports.
   It holds long, float and double values by handle, and adds and subtracts them; no protection is done. */
#include <stdlib.h>
#include <stdbool.h>

/* The wrapper marshals its bool results as 4-byte BOOLs, so they are returned as int. */
#include <stdint.h>

typedef struct
{
	bool used;
	int type;
	int64_t lvalue;
	float fvalue;
	double dvalue;
} SecureVar;

static SecureVar *s_vars = NULL;
static int64_t s_count = 0;

static SecureVar *find(int64_t handle)
{
	if (handle <= 0 || handle > s_count || !s_vars[handle - 1].used)
		return NULL;
	return &s_vars[handle - 1];
}

int64_t ctsvar(int type)
{
	for (int64_t i = 0; i < s_count; ++i)
	{
		if (!s_vars[i].used)
		{
			SecureVar empty = { true, type, 0, 0.0f, 0.0 };
			s_vars[i] = empty;
			return i + 1;
		}
	}
	SecureVar *grown = realloc(s_vars, sizeof(SecureVar) * (size_t)(s_count + 1));
	if (grown == NULL)
		return 0;
	s_vars = grown;
	SecureVar created = { true, type, 0, 0.0f, 0.0 };
	s_vars[s_count++] = created;
	return s_count;
}

int setnvl(int64_t h, int64_t v) { SecureVar *s = find(h); if (!s) return false; s->lvalue = v; return true; }
int64_t getnvl(int64_t h) { SecureVar *s = find(h); return s ? s->lvalue : 0; }
int nvlad(int64_t h, int64_t v) { SecureVar *s = find(h); if (!s) return false; s->lvalue += v; return true; }
int nvlsu(int64_t h, int64_t v) { SecureVar *s = find(h); if (!s) return false; s->lvalue -= v; return true; }

int setfvl(int64_t h, float v) { SecureVar *s = find(h); if (!s) return false; s->fvalue = v; return true; }
float getfvl(int64_t h) { SecureVar *s = find(h); return s ? s->fvalue : 0.0f; }
int fvlad(int64_t h, float v) { SecureVar *s = find(h); if (!s) return false; s->fvalue += v; return true; }
int fvlsu(int64_t h, float v) { SecureVar *s = find(h); if (!s) return false; s->fvalue -= v; return true; }

int setdvl(int64_t h, double v) { SecureVar *s = find(h); if (!s) return false; s->dvalue = v; return true; }
double getdvl(int64_t h) { SecureVar *s = find(h); return s ? s->dvalue : 0.0; }
int dvlad(int64_t h, double v) { SecureVar *s = find(h); if (!s) return false; s->dvalue += v; return true; }
int dvlsu(int64_t h, double v) { SecureVar *s = find(h); if (!s) return false; s->dvalue -= v; return true; }

void rlsvar(int64_t h) { SecureVar *s = find(h); if (s) s->used = false; }
void rlsvarall(void) { free(s_vars); s_vars = NULL; s_count = 0; }

/* Stand-in for the COM component whose events the library receives. It hands out a connection
 * point container with one connection point, for the source interface __cFreeDB, and raises the
 * eight events to the sinks advised there when Component_Raise asks it to. */
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef uint32_t (*CountSlot)(void *);

#define S_OK ((HRESULT) 0)
#define E_NOTIMPL ((HRESULT) 0x80004001)
#define E_NOINTERFACE ((HRESULT) 0x80004002)
#define CONNECT_E_NOCONNECTION ((HRESULT) 0x80040200)
#define CONNECT_E_CANNOTCONNECT ((HRESULT) 0x80040202)

static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IConnectionPointContainer = { 0xB196B284, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_cFreeDB = { 0x8316087D, 0x2659, 0x4869, { 0x89, 0x88, 0xBA, 0x63, 0xB3, 0x66, 0x90, 0x59 } };

typedef struct { uint32_t cookie; void *sink; } Connection;

/* The container and the point are two faces of one object with one count of references. */
typedef struct Component {
	void **container;
	void **point;
	uint32_t references;
	uint32_t lastCookie;
	Connection *connections;
	int count;
} Component;

#define FROM_POINT(p) ((Component *) ((char *) (p) - offsetof(Component, point)))
#define VTABLE(object) (*(void ***) (object))

static uint32_t sinkAddRef(void *sink) { return ((CountSlot) VTABLE(sink)[1])(sink); }
static uint32_t sinkRelease(void *sink) { return ((CountSlot) VTABLE(sink)[2])(sink); }

static uint32_t addRef(Component *c) { return ++c->references; }

static uint32_t release(Component *c)
{
	uint32_t left = --c->references;
	if (left == 0) {
		for (int i = 0; i < c->count; i++)
			sinkRelease(c->connections[i].sink);
		free(c->connections);
		free(c);
	}
	return left;
}

static HRESULT queryInterface(Component *c, const GUID *iid, void **out)
{
	if (!memcmp(iid, &IID_IUnknown, sizeof(GUID)) || !memcmp(iid, &IID_IConnectionPointContainer, sizeof(GUID)))
		*out = &c->container;
	else if (!memcmp(iid, &IID_IConnectionPoint, sizeof(GUID)))
		*out = &c->point;
	else {
		*out = NULL;
		return E_NOINTERFACE;
	}
	addRef(c);
	return S_OK;
}

static HRESULT containerQueryInterface(void *self, const GUID *iid, void **out) { return queryInterface(self, iid, out); }
static uint32_t containerAddRef(void *self) { return addRef(self); }
static uint32_t containerRelease(void *self) { return release(self); }
static HRESULT notImplemented(void) { return E_NOTIMPL; }

static HRESULT findConnectionPoint(void *self, const GUID *iid, void **point)
{
	Component *c = self;
	if (memcmp(iid, &IID_cFreeDB, sizeof(GUID))) {
		*point = NULL;
		return CONNECT_E_NOCONNECTION;
	}
	addRef(c);
	*point = &c->point;
	return S_OK;
}

static HRESULT pointQueryInterface(void *self, const GUID *iid, void **out) { return queryInterface(FROM_POINT(self), iid, out); }
static uint32_t pointAddRef(void *self) { return addRef(FROM_POINT(self)); }
static uint32_t pointRelease(void *self) { return release(FROM_POINT(self)); }

static HRESULT advise(void *self, void *unknown, uint32_t *cookie)
{
	Component *c = FROM_POINT(self);
	void *sink = NULL;
	if (((HRESULT (*)(void *, const GUID *, void **)) VTABLE(unknown)[0])(unknown, &IID_cFreeDB, &sink) != S_OK || sink == NULL)
		return CONNECT_E_CANNOTCONNECT;
	c->connections = realloc(c->connections, (c->count + 1) * sizeof(Connection));
	c->connections[c->count].cookie = ++c->lastCookie;
	c->connections[c->count].sink = sink;
	c->count++;
	*cookie = c->lastCookie;
	return S_OK;
}

static HRESULT unadvise(void *self, uint32_t cookie)
{
	Component *c = FROM_POINT(self);
	for (int i = 0; i < c->count; i++) {
		if (c->connections[i].cookie == cookie) {
			void *sink = c->connections[i].sink;
			memmove(&c->connections[i], &c->connections[i + 1], (c->count - i - 1) * sizeof(Connection));
			c->count--;
			sinkRelease(sink);
			return S_OK;
		}
	}
	return CONNECT_E_NOCONNECTION;
}

static void *containerVtable[] = {
	containerQueryInterface, containerAddRef, containerRelease,
	notImplemented /* EnumConnectionPoints */, findConnectionPoint
};

static void *pointVtable[] = {
	pointQueryInterface, pointAddRef, pointRelease,
	notImplemented /* GetConnectionInterface */, notImplemented /* GetConnectionPointContainer */,
	advise, unadvise, notImplemented /* EnumConnections */
};

void *Component_Create(void)
{
	Component *c = calloc(1, sizeof(Component));
	c->container = containerVtable;
	c->point = pointVtable;
	c->references = 1;
	return &c->container;
}

/* Raises event dispid (1 Done ... 8 AllData) to every sink advised now, through the sink's
 * vtable: the methods of __cFreeDB follow IUnknown's three slots and IDispatch's four. */
int Component_Raise(void *component, int dispid, int number, const uint16_t *text)
{
	Component *c = component;
	if (dispid < 1 || dispid > 8)
		return 0;
	size_t length = 0;
	while (text && text[length])
		length++;
	/* A BSTR: the length in bytes, then the characters and a terminator; it points at the first. */
	char *block = calloc(1, 4 + length * 2 + 2);
	*(uint32_t *) block = (uint32_t) (length * 2);
	if (length)
		memcpy(block + 4, text, length * 2);
	uint16_t *bstr = (uint16_t *) (block + 4);
	int count = c->count;
	Connection *sinks = malloc((count ? count : 1) * sizeof(Connection));
	memcpy(sinks, c->connections, count * sizeof(Connection));
	for (int i = 0; i < count; i++)
		sinkAddRef(sinks[i].sink);
	for (int i = 0; i < count; i++) {
		void *sink = sinks[i].sink;
		void *method = VTABLE(sink)[6 + dispid];
		if (dispid == 1)
			((HRESULT (*)(void *)) method)(sink);
		else if (dispid == 7)
			((HRESULT (*)(void *, int32_t, uint16_t *)) method)(sink, number, bstr);
		else
			((HRESULT (*)(void *, uint16_t *)) method)(sink, bstr);
		sinkRelease(sink);
	}
	free(sinks);
	free(block);
	return count;
}

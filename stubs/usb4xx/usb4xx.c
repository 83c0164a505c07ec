/*
 * Stand-in for the fingerprint scanner's native library (USB4XX.dll), for machines without the
 * scanner. It exports only the calls the project makes, keeps the scanner's state in memory and
 * draws a synthetic ridge pattern in place of the scanner's image.
 *
 * Steered by the environment:
 *   USB4XX_DEVICE    the scanner is plugged in while this file exists (always, when unset)
 *   USB4XX_FINGER    1: a finger lies on the platen, so USB_Initialize fails
 *   USB4XX_PRODUCT   product code (49 when unset)
 *   USB4XX_SETTINGS  file USB_SaveSettings writes and USB_Initialize reads (usb4xx.settings)
 */
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* USBStatus values */
enum { OK = 0, NotReady = 2, OutOfRange = 3, RotOutOfRange = 4, IOFailed = 7, InitFailFingerPresent = 30 };
enum { MaxWidth = 1280, MaxHeight = 1024 };

typedef void (*Callback)(void *nullFunction);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t delivered = PTHREAD_COND_INITIALIZER;
static pthread_t watcher;
static int watching, delivering;
static Callback on_connect, on_disconnect, on_live_image;
static int initialized, live_mode, detect_first_finger;
static short width, height;
static int inverse, flip_horizontal, flip_vertical, rotation;
static double phase;
static unsigned char live_image[MaxWidth * MaxHeight], still_image[MaxWidth * MaxHeight];

static int device_present(void)
{
	const char *device = getenv("USB4XX_DEVICE");
	return device == NULL || access(device, F_OK) == 0;
}

static const char *settings_path(void)
{
	const char *path = getenv("USB4XX_SETTINGS");
	return path ? path : "usb4xx.settings";
}

/* The scanner's settings before any are saved. */
static void use_defaults(void)
{
	width = 640, height = 480, inverse = flip_horizontal = flip_vertical = rotation = 0;
}

static int ready(void)
{
	return initialized && device_present();
}

/* Rings around a point away from the centre, with the flips, the rotation about the centre and
 * the inverse applied to the image. */
static void draw(unsigned char *image)
{
	double cx = (width - 1) / 2.0, cy = (height - 1) / 2.0;
	double px = width * 0.35, py = height * 0.4;
	for (int y = 0; y < height; y++)
	{
		for (int x = 0; x < width; x++)
		{
			double dx = x - cx, dy = y - cy, u, v;
			switch (rotation)
			{
			case 1: u = dy; v = -dx; break;
			case 2: u = -dx; v = -dy; break;
			case 3: u = -dy; v = dx; break;
			default: u = dx; v = dy; break;
			}
			if (flip_horizontal) u = -u;
			if (flip_vertical) v = -v;
			double r = hypot(cx + u - px, cy + v - py);
			int grey = (int)(127.5 + 127.5 * sin(r * 0.7 - phase));
			image[y * width + x] = (unsigned char)(inverse ? 255 - grey : grey);
		}
	}
}

static void *watch(void *unused)
{
	int was_present = device_present();
	for (;;)
	{
		usleep(100000);
		int present = device_present();
		pthread_mutex_lock(&lock);
		if (!watching)
		{
			pthread_mutex_unlock(&lock);
			return NULL;
		}
		Callback changed = present == was_present ? NULL : present ? on_connect : on_disconnect;
		Callback image_ready = on_live_image && live_mode && initialized && present ? on_live_image : NULL;
		if (image_ready)
			phase += 0.8, delivering = 1;
		pthread_mutex_unlock(&lock);
		was_present = present;
		if (changed)
			changed(NULL);
		if (image_ready)
		{
			image_ready(NULL);
			pthread_mutex_lock(&lock);
			delivering = 0;
			pthread_cond_broadcast(&delivered);
			pthread_mutex_unlock(&lock);
		}
	}
}

int USB_RegisterCallbacks(Callback connect, Callback disconnect)
{
	pthread_mutex_lock(&lock);
	on_connect = connect;
	on_disconnect = disconnect;
	int start = !watching;
	watching = 1;
	pthread_mutex_unlock(&lock);
	if (start)
		pthread_create(&watcher, NULL, watch, NULL);
	return OK;
}

/* Once this returns, no live image callback is running, unless it is called from one. */
int USB_RegisterLiveImageReadyCallback(Callback image_ready)
{
	pthread_mutex_lock(&lock);
	on_live_image = image_ready;
	while (delivering && !pthread_equal(pthread_self(), watcher))
		pthread_cond_wait(&delivered, &lock);
	pthread_mutex_unlock(&lock);
	return OK;
}

int USB_Dispose(void)
{
	pthread_mutex_lock(&lock);
	int running = watching;
	watching = 0;
	pthread_mutex_unlock(&lock);
	if (running)
		pthread_join(watcher, NULL);
	return OK;
}

int USB_SetDetectFirstFinger(int enable)
{
	detect_first_finger = enable;
	return OK;
}

int USB_Initialize(short w, short h, void *window)
{
	if (!device_present())
		return NotReady;
	const char *finger = getenv("USB4XX_FINGER");
	if (finger && strcmp(finger, "1") == 0)
		return InitFailFingerPresent;
	pthread_mutex_lock(&lock);
	use_defaults();
	FILE *file = fopen(settings_path(), "r");
	if (file)
	{
		if (fscanf(file, "%hd %hd %d %d %d %d", &width, &height, &inverse, &flip_horizontal, &flip_vertical, &rotation) != 6)
			use_defaults();
		fclose(file);
	}
	initialized = 1;
	pthread_mutex_unlock(&lock);
	return OK;
}

int USB_Uninitialize(void)
{
	pthread_mutex_lock(&lock);
	initialized = live_mode = 0;
	pthread_mutex_unlock(&lock);
	return OK;
}

int USB_DisplayErrorMessage(int status)
{
	fprintf(stderr, "USB4XX: status %d\n", status);
	return OK;
}

int USB_GetScannerSerialNumber(char *buffer)
{
	if (!ready())
		return NotReady;
	memcpy(buffer, "3100004902", 11);
	return OK;
}

int USB_GetProductCode(unsigned char *product)
{
	if (!ready())
		return NotReady;
	const char *code = getenv("USB4XX_PRODUCT");
	*product = (unsigned char)(code ? atoi(code) : 49);
	return OK;
}

int USB_GetImageSize(short *w, short *h)
{
	if (!ready())
		return NotReady;
	*w = width;
	*h = height;
	return OK;
}

int USB_SetImageSize(short w, short h)
{
	if (!ready())
		return NotReady;
	if (w < 1 || w > MaxWidth || h < 1 || h > MaxHeight)
		return OutOfRange;
	pthread_mutex_lock(&lock);
	width = w;
	height = h;
	pthread_mutex_unlock(&lock);
	return OK;
}

static int get_flag(int *flag, int *value)
{
	if (!ready())
		return NotReady;
	*value = *flag;
	return OK;
}

static int set_flag(int *flag, int value)
{
	if (!ready())
		return NotReady;
	*flag = value;
	return OK;
}

int USB_GetInverse(int *value) { return get_flag(&inverse, value); }
int USB_SetInverse(int value) { return set_flag(&inverse, value); }
int USB_GetFlipHorizontal(int *value) { return get_flag(&flip_horizontal, value); }
int USB_SetFlipHorizontal(int value) { return set_flag(&flip_horizontal, value); }
int USB_GetFlipVertical(int *value) { return get_flag(&flip_vertical, value); }
int USB_SetFlipVertical(int value) { return set_flag(&flip_vertical, value); }
int USB_GetRotation(int *value) { return get_flag(&rotation, value); }
int USB_SetLiveMode(int value) { return set_flag(&live_mode, value); }

int USB_SetRotation(int value)
{
	if (ready() && (value < 0 || value > 3))
		return RotOutOfRange;
	return set_flag(&rotation, value);
}

static int get_image(unsigned char *image, unsigned char **pointer)
{
	if (!ready())
		return NotReady;
	pthread_mutex_lock(&lock);
	draw(image);
	pthread_mutex_unlock(&lock);
	*pointer = image;
	return OK;
}

int USB_GetLiveImage(unsigned char **pointer) { return get_image(live_image, pointer); }
int USB_GetStillImage(unsigned char **pointer) { return get_image(still_image, pointer); }

static void put(unsigned char *at, unsigned value, int bytes)
{
	for (int i = 0; i < bytes; i++)
		at[i] = (unsigned char)(value >> (8 * i));
}

/* 8-bit grey BMP with a 256-entry palette, rows bottom to top, each padded to 4 bytes. */
int USB_SaveImage(const char *path)
{
	unsigned char *image;
	int status = USB_GetStillImage(&image);
	if (status != OK)
		return status;
	int stride = (width + 3) & ~3, offset = 14 + 40 + 256 * 4;
	unsigned char header[14 + 40 + 256 * 4] = { 'B', 'M' }, padding[3] = { 0 };
	put(header + 2, offset + stride * height, 4);
	put(header + 10, offset, 4);
	put(header + 14, 40, 4);
	put(header + 18, width, 4);
	put(header + 22, height, 4);
	put(header + 26, 1, 2);
	put(header + 28, 8, 2);
	put(header + 34, stride * height, 4);
	put(header + 46, 256, 4);
	for (int i = 0; i < 256; i++)
		put(header + 54 + 4 * i, i * 0x010101, 4);
	FILE *file = fopen(path, "wb");
	if (!file)
		return IOFailed;
	fwrite(header, sizeof header, 1, file);
	for (int y = height - 1; y >= 0; y--)
	{
		fwrite(image + y * width, width, 1, file);
		fwrite(padding, stride - width, 1, file);
	}
	return fclose(file) == 0 ? OK : IOFailed;
}

int USB_SaveSettings(void)
{
	if (!ready())
		return NotReady;
	FILE *file = fopen(settings_path(), "w");
	if (!file)
		return IOFailed;
	fprintf(file, "%d %d %d %d %d %d\n", width, height, inverse, flip_horizontal, flip_vertical, rotation);
	return fclose(file) == 0 ? OK : IOFailed;
}

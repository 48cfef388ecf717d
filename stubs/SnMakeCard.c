/*
 * Stand-in for the card encoder's vendor library SnMakeCard.dll, which src/Tools/RFID/XinHai.cs
 * imports, for running the program under Mono on Linux without the device. Built as a shared
 * library named SnMakeCard.dll and laid beside the exe. It simulates the encoder on a card file:
 * $SNMAKECARD_CARD names a text file that holds the card lying on the encoder, one line
 * "<serial> <room> <start> <end>", start and end as yyyyMMddHHmm (any date text of up to 31
 * characters is read as it is), or "-" while the card holds no guest data. Return codes: 1 done,
 * -1 no card, -2 no encoder, -3 invalid card, -4 wrong card type, -5 read/write error, -8 bad input.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct
{
    char serial[16];
    int room;
    char start[32];
    char end[32];
} card;

/* Reads the card on the encoder into *c; 1 when read, else the error code. */
static int read_card(card *c)
{
    const char *path = getenv("SNMAKECARD_CARD");
    FILE *file;
    int fields;

    if (path == NULL)
        return -2;
    if ((file = fopen(path, "r")) == NULL)
        return -1;
    fields = fscanf(file, "%15s %d %31s %31s", c->serial, &c->room, c->start, c->end);
    fclose(file);
    return fields == 4 ? 1 : -5;
}

static int write_card(const card *c)
{
    FILE *file = fopen(getenv("SNMAKECARD_CARD"), "w");
    int written;

    if (file == NULL)
        return -5;
    written = fprintf(file, "%s %d %s %s\n", c->serial, c->room, c->start, c->end);
    return fclose(file) == 0 && written > 0 ? 1 : -5;
}

/* Writes the card back and hands its room and serial to the caller. */
static int write_back(const card *c, char *id, int *no)
{
    int result = write_card(c);

    if (result == 1)
    {
        *no = c->room;
        strcpy(id, c->serial);
    }
    return result;
}

int TP_Configration(void)
{
    return getenv("SNMAKECARD_CARD") != NULL ? 1 : -2;
}

int TP_ReadRoomNo(int *no)
{
    card c;
    int result = read_card(&c);

    if (result != 1)
        return result;
    if (c.room == 0)
        return -3;
    *no = c.room;
    return 1;
}

int TP_ReadCardSnr(char *id)
{
    card c;
    int result = read_card(&c);

    if (result == 1)
        strcpy(id, c.serial);
    return result;
}

int TP_GetGuestCardInfo_Ex(char *id, int *no, char *startDate, char *endDate)
{
    card c;
    int result = read_card(&c);

    if (result != 1)
        return result;
    if (strcmp(c.start, "-") == 0 || strcmp(c.end, "-") == 0)
        return -4;
    strcpy(id, c.serial);
    *no = c.room;
    strcpy(startDate, c.start);
    strcpy(endDate, c.end);
    return 1;
}

int TP_MakeGuestCard_Ex(int allowHours, char *id, int *no)
{
    card c;
    int result;
    time_t now = time(NULL), end = now + (time_t)allowHours * 3600;
    struct tm end_tm;

    if (allowHours < 0 || allowHours > 24)
        return -8;
    if ((result = read_card(&c)) != 1)
        return result;
    if (*no > 0)
        c.room = *no;
    if (c.room == 0)
        return -3;

    strftime(c.start, sizeof c.start, "%Y%m%d%H%M", localtime(&now));
    end_tm = *localtime(&end);
    if (allowHours == 0)
    {
        end_tm.tm_hour = 23;
        end_tm.tm_min = 59;
    }
    strftime(c.end, sizeof c.end, "%Y%m%d%H%M", &end_tm);
    return write_back(&c, id, no);
}

int TP_CancelGuestCard(char *id, int *no)
{
    card c;
    int result = read_card(&c);

    if (result != 1)
        return result;
    strcpy(c.start, "-");
    strcpy(c.end, "-");
    return write_back(&c, id, no);
}

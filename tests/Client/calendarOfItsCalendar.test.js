/* An event that gives no calendar title or colour is drawn with those of the calendar its CalendarID names (the
   portal's extended care Sign Up calendar drew signed-up dates exactly like available ones), and each shows its Description with it
   (Extended Care > Session Calendar's signup counts were never drawn). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));

test('each calendar event reads and is coloured as its calendar', async () => {
    const cal = { DataFields: {}, States: { C: { Command: 'CALENDARS', LayoutCommand: 'CAL' }, P: { Command: 'POPULATE', LayoutCommand: 'CAL' } },
        Layouts: { CAL: { LayoutCommand: 'CAL', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] } } };
    const c = load(f => f.view ? cal : { List: {
        CALENDARS: [{ CalendarID: 'Signed Up|p~s', Title: 'Signed Up', Color: '#090' }, { CalendarID: 'Available|p~s', Title: 'Available', Color: '#3939ff' }],
        POPULATE: [{ CalendarID: 'Signed Up|p~s', StartDate: 'new Date(1797584400000)', Title: 'After School', AllDay: true },
            { CalendarID: 'Available|p~s', StartDate: 'new Date(1797670800000)', Title: 'After School', AllDay: true }] }[JSON.parse(f.action).Command] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'Cal', 'POPULATE', {}); await settle();
    const days = [...el.find('.tw-calendar-days li').map((i, li) => c.$(li).text() + ' ' + li.style.color).get()];
    assert.deepStrictEqual(days, ['After School (Signed Up) rgb(0, 153, 0)', 'After School (Available) rgb(57, 57, 255)']);
});

test("each calendar event shows its Description with it (Session Calendar's signup count)", async () => {
    const cal = { DataFields: {}, States: { C: { Command: 'CALENDARS', LayoutCommand: 'CALENDAR' }, P: { Command: 'POPULATE', LayoutCommand: 'CALENDAR' } },
        Layouts: { CALENDAR: { LayoutCommand: 'CALENDAR', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] } } };
    const c = load(f => f.view ? cal : { List: {
        CALENDARS: [{ CalendarID: 's1', Title: 'After School', Color: '2' }],
        POPULATE: [{ CalendarID: 's1', StartDate: 'new Date(1797433200000)', EndDate: 'new Date(1797444000000)', Title: 'After School', Description: 'Number of Partcipants: 2',
            ViewName: 'Signups', StateCommand: 'GridForOccurrenceView', Parameters: { ExtendedCareSessionID: 's1', OccurrenceID: 'o1' }, Launch: { Type: 'window' }, AllDay: false }] }[JSON.parse(f.action).Command] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'Cal', 'POPULATE', {}); await settle();
    assert.match(el.find('.tw-calendar-days li').text(), /After School \(After School\)Number of Partcipants: 2$/);
});
